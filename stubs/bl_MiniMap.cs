// Stand-in for the mini-map asset: only the followed target.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
