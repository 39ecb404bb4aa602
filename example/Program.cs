using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("example host: not built yet");
		return 0;
	}
}
