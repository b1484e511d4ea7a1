// The start: does the engine's part. Loads a scene (new_mainmenu unless another is named), then runs the
// commands read from standard input, one a line: wait S, tap NAME, tap X Y, key Escape, show.
using System;
using UnityEngine;

public static class Program
{
	const float Step = 0.05f;

	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.Load(args.Length > 0 ? args[0] : "new_mainmenu");
		string line;
		while(!Host.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		if(words[0] == "wait")
		{
			for(int i = (int)Math.Round(float.Parse(words[1]) / Step); i > 0 && !Host.quit; i--) Host.Frame(Step);
		}
		else if(words[0] == "tap") Tap(words[1]);
		else if(words[0] == "key")
		{
			Host.Key(Enum.Parse<KeyCode>(words[1]));
			Host.Frame(Step);
		}
		else if(words[0] == "show") Show();
		else Console.WriteLine("commands: wait S, tap NAME, tap X Y, key Escape, show");
	}

	// Presses and releases over the object of that name, as seen by UiCamera, or at a screen point;
	// otherwise clicks the GUI button with that text.
	static void Tap(string target)
	{
		string[] xy = target.Split(' ');
		GameObject go = GameObject.Find(target);
		Vector3 point;
		if(xy.Length == 2) point = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
		else if(go != null) point = GameObject.Find("UiCamera").GetComponent<Camera>().WorldToScreenPoint(go.transform.position);
		else
		{
			Host.Click(target);
			Host.Frame(Step);
			return;
		}
		Host.Press(point);
		Host.Frame(Step);
		Host.Release(point);
		Host.Frame(Step);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Host.scene + ", time " + Time.time.ToString("F1") + (Time.timeScale == 0 ? ", paused" : ""));
		foreach(GameObject go in Host.objects)
		{
			if(!go.activeInHierarchy) continue;
			string line = "  " + go.name + " " + go.transform.position;
			if(go.transform.rotation.eulerAngles != Vector3.zero) line += " turned " + go.transform.rotation.eulerAngles;
			if(go.transform.localScale != Vector3.one) line += " scaled " + go.transform.localScale;
			TextMesh text = go.GetComponent<TextMesh>();
			if(text != null) line += " \"" + text.text + "\"";
			exSprite sprite = go.GetComponent<exSprite>();
			if(sprite != null) line += " sprite scale " + sprite.scale.x;
			Renderer picture = go.GetComponent<Renderer>();
			if(picture != null && picture.material.mainTexture != null) line += " picture " + picture.material.mainTexture.name;
			AudioSource sound = go.GetComponent<AudioSource>();
			if(sound != null && sound.isPlaying) line += " sound" + (sound.clip != null ? " " + sound.clip.name : "") + (AudioListener.pause ? " (paused)" : "");
			Console.WriteLine(line);
		}
		foreach(string label in Host.gui) Console.WriteLine("  GUI " + label);
	}
}
