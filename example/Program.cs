// The host's part of the Unity engine: plays the game one typed line a frame and prints the screen after each line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

bool running = true;
Application.quitting += () => running = false;
Scenes.MusicFrequency = args.Length > 0 ? int.Parse(args[0]) : Scenes.MusicFrequency;
PlayerLoop.buildScene = Scenes.Build;
SceneManager.LoadScene("Game");
Console.WriteLine("One line a frame of " + Scenes.FrameStep + " s: the buttons and axes held (P1A P2RT=1 P1LeftHorizontal=-1), empty for none, wait N, quit");

string line;
while (running && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "wait")
	{
		Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
	}
	else if (line.Trim() == "quit" && Scenes.QuitButton != null)
	{
		// What the quit button's click calls
		Scenes.QuitButton.Quit();
	}
	else
	{
		// Each word is a button held in this frame, or an axis with its value: P1A P2RT=1 P1LeftHorizontal=-1
		PlayerLoop.Step(Scenes.FrameStep, words.Select(word => word.Split('=')).ToDictionary(
			pair => pair[0], pair => pair.Length > 1 ? float.Parse(pair[1], CultureInfo.InvariantCulture) : 1));
	}
	if (running)
	{
		Console.WriteLine("----");
		Console.Write(Scenes.Screen());
	}
}
