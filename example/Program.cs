// The host: does Unity's part for the game's scripts. It sets the platform to Android, registers the six
// scenes, loads the splash scene and runs the commands typed on standard input (see README), one frame
// after each, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            GameObject target = Find(w[0] == "click" || w[0] == "move" ? w[1] : w[0]);
            switch (w[0])
            {
                case "wait": Engine.Run(Number(w[1])); continue;
                case "key": if (Engine.Press(Enum.Parse<KeyCode>(w[1]))) Engine.Frame(); continue;
                case "show": Show(w.Length > 1 ? w[1] : null); continue;
            }
            if (target == null)
            {
                Console.WriteLine("No object " + line);
                continue;
            }
            if (w[0] == "click") target.GetComponent<Button>().onClick.Invoke();
            else if (w[0] == "move") target.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
            else target.SendMessage(w[1], w.Length > 2 ? w[2] : null);
            // A scene that this frame loads runs its first frame too.
            if (Engine.Frame()) Engine.Frame();
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Engine.objects.FirstOrDefault(g => g.name == name);
    }

    /// <summary>Each active object, or the named one with its scripts' public values.</summary>
    static void Show(string name)
    {
        foreach (GameObject g in Engine.objects.Where(g => name == null ? g.activeInHierarchy : g.name == name))
        {
            string s = g.name + " " + g.transform.position + (g.activeInHierarchy ? "" : " inactive");
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            Animator animator = g.GetComponent<Animator>();
            if (text != null) s += " text \"" + text.text + "\" " + text.color;
            if (image != null) s += " image " + image.sprite?.name + " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + (image.enabled ? "" : " off");
            if (animator != null) s += " animator " + (animator.enabled ? "on" : "off");
            if (animator != null && animator.GetIKPositionWeight(AvatarIKGoal.RightHand) > 0) s += " right hand IK at " + animator.GetIKPosition(AvatarIKGoal.RightHand);
            foreach (MonoBehaviour m in name == null ? new MonoBehaviour[0] : g.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object v = f.GetValue(m);
                    if (v is UnityEngine.Object o) v = o == null ? null : o.name;
                    if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) s += "\n  " + m.GetType().Name + "." + f.Name + " = " + v;
                }
            }
            Console.WriteLine(s);
        }
    }
}
