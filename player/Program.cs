// The start: a console program that does the Unity engine's part for the game's scripts.
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset(System.Environment.TickCount);
    }
}
