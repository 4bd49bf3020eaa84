// The start program: plays the Unity player's part. The first argument names the scene to start in (default
// play1); then one user action a line from standard input (see README.md).
using System.Globalization;
using UnityEngine;

Controls.Start(args.Length > 0 ? args[0] : "play1");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0 || words[0].StartsWith('#')) continue;
	float Number(int i, float otherwise) => words.Length > i && float.TryParse(words[i], CultureInfo.InvariantCulture, out float n) ? n : otherwise;
	switch (words[0])
	{
		case "press":
			if (words.Length < 2 || !Controls.Press(words[1])) Console.WriteLine($"no active button or toggle named '{(words.Length > 1 ? words[1] : "")}'");
			break;
		case "tap": Controls.Tap((int)Number(1, 1)); break;
		case "drag": Controls.Drag(Number(1, 0), Number(2, 0), Number(3, 1)); break;
		case "key" when Enum.TryParse(words.Length > 1 ? words[1] : "Escape", true, out KeyCode key): Controls.Key(key); break;
		case "back": Controls.Key(KeyCode.Escape); break;
		case "leave": Controls.Leave(); break;
		case "return": Controls.Return(); break;
		case "wait": Controls.Wait(Number(1, 1)); break;
		case "screen": Console.Write(Controls.Screen()); break;
		case "quit": Application.Quit(); break;
		default: Console.WriteLine("commands: press NAME | tap [N] | drag DX DY [S] | key NAME | back | leave | return | wait S | screen | quit"); break;
	}
}
