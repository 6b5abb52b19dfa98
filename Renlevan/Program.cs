namespace Renlevan
{
    /// <summary>
    /// Desktop entry point: hands the game's activity to the Android host stand-in, which creates it;
    /// the activity's own OnCreate builds and runs the game. When RENLEVAN_GAME_SERVER points at this
    /// machine, the game's server stand-in is started there first.
    /// </summary>
    public static class Program
    {
        static void Main()
        {
            string gameServer = System.Environment.GetEnvironmentVariable("RENLEVAN_GAME_SERVER");
            if (gameServer != null && gameServer.StartsWith("http://127.0.0.1"))
                new Stubs.GameServer().Start(gameServer);

            Stubs.AndroidHost.Run(new RenlevanGameActivity());
        }
    }
}
