// The start: does the host's part. Registers the level builders, loads a level, runs frames at a
// fixed step and turns each line of standard input into a touch, a button or an arriving message.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    const float Step = 0.02f;

    public static void Main(string[] args)
    {
        Register();
        Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 1);
        UnityHost.Frame(Step);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            // A throwing action is printed and the next line runs, as Unity goes on after a handler throws.
            try
            {
                if (words[0] == "wait")
                    UnityHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture), Step);
                else if (words[0] == "show")
                    Show(GameObject.Find(words[1]), "");
                else if (words[0] == "type")
                    UnityHost.Type(string.Join(" ", words.Skip(1)));
                else
                    Act(words);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            UnityHost.Frame(Step);
        }
    }

    /// <summary>Registers the builders of level 0 (lobby) and level 1 (match) with the engine.</summary>
    public static void Register()
    {
        UnityHost.RegisterLevel(0, BuildLevel0);
        UnityHost.RegisterLevel(1, BuildLevel1);
    }

    /// <summary>Calls the named method of a script on the named object, its words converted to the parameter types.</summary>
    public static void Act(params string[] words)
    {
        GameObject target = GameObject.Find(words[0]);
        if (target == null)
        {
            Console.WriteLine("No active object named " + words[0]);
            return;
        }
        bool called = false;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        bool Named(MethodInfo m) => m.Name == words[1] && Fits(m.GetParameters(), words.Length - 2);
        // An arriving message reaches every script of the object that receives it, and no plain method of that name.
        bool message = target.GetComponents<MonoBehaviour>().Any(s => s.GetType().GetMethods(All).Any(m => Named(m) && IsMessage(m)));
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo method in script.GetType().GetMethods(All))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (!Named(method) || (message && !IsMessage(method)))
                    continue;
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    bool rest = i == parameters.Length - 1 && parameters[i].ParameterType == typeof(string);
                    string word = rest ? string.Join(" ", words.Skip(i + 2)) : words[i + 2];
                    values[i] = Convert(word, parameters[i].ParameterType);
                }
                object result = method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, values, null);
                if (result is IEnumerator routine)
                    script.StartCoroutine(routine);
                else if (method.ReturnType != typeof(void))
                    Console.WriteLine("= " + result);
                if (!message)
                    return;
                called = true;
                break;
            }
        }
        if (!called)
            Console.WriteLine("No method " + words[1] + " with " + (words.Length - 2) + " arguments on " + words[0]);
    }

    static bool IsMessage(MethodInfo method)
    {
        return method.GetCustomAttributes().Any(a => a.GetType().Name == "PunRPC" || a.GetType().Name == "RPC");
    }

    /// <summary>Prints an object and its active children, with what their Texts show, as a player would see it.</summary>
    static void Show(GameObject go, string indent)
    {
        if (go == null || !go.activeSelf)
            return;
        Text text = go.GetComponent<Text>();
        Console.WriteLine(indent + go.name + (text == null ? "" : ": \"" + text.text + "\"" + (text.color == Color.white ? "" : " " + text.color)));
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    static bool Fits(ParameterInfo[] parameters, int count)
    {
        if (parameters.Length == count)
            return true;
        return parameters.Length > 0 && count > parameters.Length && parameters[parameters.Length - 1].ParameterType == typeof(string);
    }

    /// <summary>A word of input as a value of the type.</summary>
    public static object Convert(string word, Type type)
    {
        if (type == typeof(string))
            return word;
        if (type == typeof(PhotonPlayer))
            return new PhotonPlayer(int.Parse(word));
        if (type == typeof(NetworkPlayer))
            return new NetworkPlayer(int.Parse(word));
        if (type == typeof(byte[]))
            return System.Text.Encoding.Unicode.GetBytes(word);
        if (type.IsEnum)
            return Enum.Parse(type, word);
        if (type != typeof(Vector3) && type != typeof(Quaternion))
            return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        float[] n = word.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        if (type == typeof(Vector3))
            return new Vector3(n[0], n[1], n[2]);
        return new Quaternion(n[0], n[1], n[2], n[3]);
    }
}
