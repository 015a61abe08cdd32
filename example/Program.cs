using System;

// Builds the scene, then runs one typed line after another until the input ends.
Scene scene = new Scene();
Console.WriteLine(scene.Report());
string line;
while ((line = Console.ReadLine()) != null)
{
	if (line.Trim().Length == 0) continue;
	Console.WriteLine("> " + line);
	try
	{
		scene.Do(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("can't do that: " + e.Message);
	}
	Console.WriteLine(scene.Report());
}
