using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The input that the engine and NGUI deliver, one command a line: call, enter, exit, wait and show.
/// </summary>
public static class Commands
{
	// the length of one frame, in seconds
	public const float Step = 0.1f;

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			switch (words[0])
			{
				case "call": Call(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
				case "enter":
				case "exit": Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find("Player").GetComponent<Collider>()); break;
				case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "show": Show(Find(words[1])); break;
				default: Console.WriteLine("Unknown command: " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			// logged as Unity logs it, and the run goes on
			Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
		}
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Step); i++)
			Engine.Frame(Step);
	}

	/// <summary>
	/// The clip of that name under Resources/Sounds, or else a clip of that name from elsewhere.
	/// </summary>
	public static AudioClip Clip(string name)
	{
		return Resources.LoadAll("Sounds").OfType<AudioClip>().FirstOrDefault(c => c.name == name) ?? new AudioClip(name, 1);
	}

	static GameObject Find(string name)
	{
		GameObject g = Engine.Find(name);
		if (g == null)
			throw new ArgumentException("No object named " + name);
		return g;
	}

	// a click on a button wired to the method: the GameObject's own, or else its components'
	static void Call(GameObject target, string method, string[] args)
	{
		foreach (object o in new object[] { target }.Concat(target.GetComponents<Component>()))
		{
			foreach (MethodInfo m in o.GetType().GetMethods().Where(m => m.Name == method))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (args.Length <= ps.Length && ps.Skip(args.Length).All(p => p.IsOptional))
				{
					m.Invoke(o, ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray());
					return;
				}
			}
		}
		throw new MissingMethodException(target.name + " has no method " + method + " for " + args.Length + " arguments");
	}

	static object Convert(string arg, Type type)
	{
		if (arg == "none")
			return null;
		if (type == typeof(Vector3))
		{
			float[] v = arg.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (type == typeof(AudioClip))
			return Clip(arg);
		if (type == typeof(GameObject))
			return Find(arg);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(arg).GetComponent(type);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + ": active " + g.activeSelf + ", in hierarchy " + g.activeInHierarchy
			+ ", position " + g.transform.position + ", scale " + g.transform.localScale);
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
			Console.WriteLine("  " + c.GetType().Name + ": " + Members(c));
		Console.WriteLine("  children: " + string.Join(", ", g.transform.Cast<Transform>().Select(t => t.name)));
	}

	// the public fields and properties that the object's own classes declare
	static string Members(object o)
	{
		List<string> parts = new List<string>();
		foreach (MemberInfo m in o.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
		{
			if (m.DeclaringType.IsAssignableFrom(typeof(MonoBehaviour)))
				continue;
			FieldInfo f = m as FieldInfo;
			PropertyInfo p = m as PropertyInfo;
			if (f != null)
				parts.Add(m.Name + " = " + Format(f.GetValue(o)));
			else if (p != null && p.GetIndexParameters().Length == 0)
				parts.Add(m.Name + " = " + Format(p.GetValue(o)));
		}
		return string.Join(", ", parts);
	}

	// an object by its name, a list by its items
	static string Format(object v)
	{
		if (v == null)
			return "none";
		if (v is GameObject || v is Component)
			return ((Object)v).name;
		if (v is Object)
			return ((Object)v).name + " {" + Members(v) + "}";
		if (v is IEnumerable && !(v is string))
			return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
		return System.Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
