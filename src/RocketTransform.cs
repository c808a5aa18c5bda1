using UnityEngine;
public class RocketTransform : MonoBehaviour
{
    public Transform cart;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        transform.LookAt(cart);
        // Faces the cart every frame and moves toward it by at most 5 units per frame.
        transform.position = Vector3.MoveTowards(transform.position, cart.position, 5);
    }
}
