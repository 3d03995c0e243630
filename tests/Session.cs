using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as a new user would: cleared PlayerPrefs, scene 0.</summary>
public abstract class Session {
	readonly StringWriter output = new StringWriter();

	protected Session(){
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		HZIncentivizedAd.available = true;
	}

	/// <summary>Starts the game, or starts it again, and returns what it printed.</summary>
	protected string Start(){
		return Run(Program.Start);
	}

	/// <summary>Starts the game and plays mission n from the level map.</summary>
	protected string Play(int n){
		Start();
		return Type("click play2", "mission " + n);
	}

	/// <summary>Types the commands and returns what the game printed meanwhile.</summary>
	protected string Type(params string[] lines){
		return Run(delegate { foreach(string line in lines) Program.Do(line); });
	}

	string Run(Action action){
		output.GetStringBuilder().Clear();
		action();
		return output.ToString();
	}

	/// <summary>The last screen that the game printed.</summary>
	protected static string Last(string printed){
		return printed.Substring(printed.LastIndexOf("scene "));
	}
}
