// Stand-in for the game's servers: starts the Torritia platform and contents server stand-in.
Server.GameServer.Build(args).Run();
