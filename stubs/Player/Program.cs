// Stands in for the Unity player (not Unity itself): starts the game and reads commands from
// standard input, one a line.
namespace Player
{
    public static class Program
    {
        public static int Main()
        {
            Session.Run(System.Console.In, System.Console.Out);
            return 0;
        }
    }
}
