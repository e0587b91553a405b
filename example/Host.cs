// Turns the player's typed commands into clicks and input on the scene that is loaded.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Object names joined by '/', from a root; a number picks a child by its index.
    /// </summary>
    public static GameObject Resolve(string path)
    {
        // Splitting "Canvas/Bar/NextDay" gives three parts; the first is matched among
        // Scenes.roots, where roots destroyed by an earlier scene load compare equal to null and
        // are skipped, so of two "Canvas" roots only the live one matches.
        string[] parts = path.Split('/');
        GameObject root = Scenes.roots.Find(r => r != null && r.activeSelf && r.name == parts[0]);
        Transform t = root?.transform;
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            // A numeric part picks a child by position, inactive children included, and an index
            // at or past childCount ends the walk with null; any other part goes to
            // Transform.Find.
            t = int.TryParse(parts[i], out int index) ? (index < t.childCount ? t.GetChild(index) : null) : t.Find(parts[i]);
        }
        return t?.gameObject;
    }

    /// <summary>
    /// Runs one command: click PATH, type PATH TEXT, wait SECONDS or show [PATH]. Returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        // At most three pieces, so "type Canvas/CreatePanel/Title A long night" keeps the text as
        // "A long night", while a path cannot hold a space.
        string[] words = line.Trim().Split(' ', 3);
        GameObject go = words.Length > 1 ? Resolve(words[1]) : null;
        switch (words[0])
        {
            case "click":
                Button button = go?.GetComponent<Button>();
                if (button == null)
                {
                    return "no button at " + words[1] + "\n";
                }
                // Resolve also returns objects inside hidden panels, so this check is what refuses
                // buttons the player could not see or press.
                if (!go.activeInHierarchy || !button.interactable)
                {
                    return "refused: " + words[1] + " is " + (go.activeInHierarchy ? "not interactable" : "inactive") + "\n";
                }
                // Listeners run at once; Program then runs one frame so Update sees the result.
                button.onClick.Invoke();
                return "";
            case "type":
                string text = words.Length > 2 ? words[2] : "";
                // Only the first matching kind, in this order, is set; a parse failure below
                // throws and Program prints it as an error.
                if (go?.GetComponent<InputField>() is InputField input)
                {
                    input.text = text;
                }
                else if (go?.GetComponent<Slider>() is Slider slider)
                {
                    // Invariant culture makes "0.5" parse alike on every machine; the Slider then
                    // holds the value within 0..1.
                    slider.value = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (go?.GetComponent<Dropdown>() is Dropdown dropdown)
                {
                    dropdown.value = int.Parse(text);
                }
                else if (go?.GetComponent<Toggle>() is Toggle toggle)
                {
                    toggle.isOn = bool.Parse(text);
                }
                else
                {
                    return "nothing to type into at " + (words.Length > 1 ? words[1] : "") + "\n";
                }
                return "";
            case "wait":
                // Time moves in whole frames: "wait 1" runs 60 frames of 1/60 second.
                Player.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "show":
                StringBuilder sb = new StringBuilder();
                if (words.Length > 1)
                {
                    Show(go, words[1], sb);
                }
                else
                {
                    foreach (GameObject root in Scenes.roots.ToArray())
                    {
                        Show(root, root?.name, sb);
                    }
                }
                return sb.ToString();
            default:
                return "commands: click PATH | type PATH TEXT | wait SECONDS | show [PATH] | quit\n";
        }
    }

    static void Show(GameObject go, string path, StringBuilder sb)
    {
        // An inactive object hides its whole subtree, so closed panels and the prefab holder never
        // appear.
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        sb.Append(path);
        if (go.GetComponent<Text>() is Text text && text.text != "")
        {
            // Newlines are escaped to keep one line per object.
            sb.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
        }
        if (go.GetComponent<Button>() is Button button)
        {
            sb.Append(button.interactable ? " [button]" : " [button disabled]");
        }
        if (go.GetComponent<InputField>() is InputField input)
        {
            sb.Append(" [input \"" + input.text + "\"]");
        }
        if (go.GetComponent<Slider>() is Slider slider)
        {
            sb.Append(" [slider " + slider.value + "]");
        }
        if (go.GetComponent<Dropdown>() is Dropdown dropdown)
        {
            sb.Append(" [dropdown " + dropdown.value + "]");
        }
        if (go.GetComponent<Toggle>() is Toggle toggle)
        {
            sb.Append(" [toggle " + toggle.isOn + "]");
        }
        Vector2 pos = go.GetComponent<RectTransform>().anchoredPosition;
        if (pos.x != 0 || pos.y != 0)
        {
            sb.Append(" @" + pos.x + "," + pos.y);
        }
        sb.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // Rows that share a name are shown by their index.
            string name = go.transform.GetChild(i).gameObject.name;
            // Instantiated rows share a name such as "Article(Clone)", so they are listed as
            // Content/0, Content/1 and so on; Resolve reads those numbers back with GetChild, and
            // both count inactive siblings, so the indexes agree.
            int same = 0;
            for (int k = 0; k < go.transform.childCount; k++)
            {
                same += go.transform.GetChild(k).gameObject.name == name ? 1 : 0;
            }
            Show(go.transform.GetChild(i).gameObject, path + "/" + (same > 1 ? i.ToString() : name), sb);
        }
    }
}
