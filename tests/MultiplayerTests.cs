// Job 20: the police chase with a stake between two game processes paired by the Google Play Games room relay.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
    // A built host (host/bin/<config>/net10.0/Host.dll) fed on standard input; an answer ends where the echo of an empty line comes.
    sealed class Host : IDisposable
    {
        readonly Process process;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        readonly StringBuilder errors = new StringBuilder();
        public readonly string Prefs = Path.GetTempFileName();

        public Host(int port)
        {
            string bin = AppContext.BaseDirectory, config = new DirectoryInfo(bin).Parent.Name;
            var start = new ProcessStartInfo("dotnet", Path.GetFullPath(Path.Combine(bin, "../../../../host/bin", config, "net10.0/Host.dll")))
                { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["CHASE_PREFS_FILE"] = Prefs;
            start.Environment["CHASE_GPGS_RELAY"] = "127.0.0.1:" + port;
            start.Environment["CHASE_SEED"] = "1";
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Next();
        }

        string Next()
        {
            Assert.True(lines.TryTake(out string line, 30000), "the host did not answer");
            return line;
        }

        public string Do(string command)
        {
            process.StandardInput.WriteLine(command + "\n");
            var answer = new StringBuilder();
            for (string line = Next(); line != "> "; line = Next()) answer.AppendLine(line);
            Next();
            return answer.ToString();
        }

        public string Errors { get { lock (errors) return errors.ToString(); } }
        public int Saved(string key) { return int.Parse(Regex.Match(File.ReadAllText(Prefs), "\"" + key + "\": (\\d+)").Groups[1].Value); }
        public void Dispose() { if (!process.HasExited) process.Kill(); process.Dispose(); File.Delete(Prefs); }
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // How far behind this player the opponent's car is, as its arrow last said.
    static int Behind(string show, string opponent)
    {
        Match m = Regex.Match(show, opponent + "\\(Clone\\)/opponentBackArrowText: \"-(\\d+)\"");
        return m.Success ? int.Parse(m.Groups[1].Value) : 0;
    }

    [Fact]
    public void TwoHostsPlayAPoliceChaseWithAStakeThroughTheRoomRelay()
    {
        int port = FreePort();
        using Host police = new Host(port), taxi = new Host(port);
        police.Do("wait 12");
        taxi.Do("wait 12");
        // Players past the tutorial, whose HUD counts eliminations.
        police.Do("GeneralManager.SetCurrentTutorialStep TUTORIAL_DONE");
        taxi.Do("GeneralManager.SetCurrentTutorialStep TUTORIAL_DONE");
        // The first to press a stake waits in the room, the second joins it; both load the chase.
        police.Do("open BetSelectionScreen");
        police.Do("BetSelection.StartMultiplayerWith1000Bet");
        police.Do("open OpponentWaitingScreen");
        police.Do("wait 0.1");
        taxi.Do("open BetSelectionScreen");
        taxi.Do("BetSelection.StartMultiplayerWith1000Bet");
        for (int i = 0; i < 50 && !(police.Do("wait 0.1").Contains("scene Ingame") & taxi.Do("wait 0.1").Contains("scene Ingame")); i++) Thread.Sleep(20);
        police.Do("wait 4");
        taxi.Do("wait 4");
        string p = police.Do("show"), t = taxi.Do("show");
        Assert.Contains("[PlayerCar] PoliceAsPlayer, PlayerCarGeneral", p);
        Assert.Contains("[TaxiAsMultiplayerOpponent(Clone)] TaxiAsMultiplayerOpponent", p);
        Assert.Contains("[PlayerCar] TaxiAsPlayerInMultiplayer, PlayerCarGeneral", t);
        Assert.Contains("[PoliceAsMultiplayerOpponent(Clone)] PoliceAsMultiplayerOpponent", t);
        Assert.Contains("-> 4000", police.Do("GeneralManager.GetTotalCoins"));

        // The taxi sees the police close in by what the police's process sends while it drives.
        police.Do("wait 1");
        Thread.Sleep(100);
        taxi.Do("wait 0.02");
        Assert.True(Behind(taxi.Do("show"), "PoliceAsMultiplayerOpponent") < Behind(t, "PoliceAsMultiplayerOpponent") - 30);

        // In turns one car brakes until its arrow shows the other 200 ahead: each time the taxi drives through the police, the
        // ram costs it health, which the police's host shows, until it is eliminated on both sides.
        Host braking = taxi, driving = police;
        braking.Do("down BrakePointerListener");
        bool policeSaw = false, taxiSaw = false, policeSaw20 = false, policeCounted = false;
        int policeBehind = 0, taxiBehind = 0;
        for (int i = 0; i < 120 && !(policeSaw && taxiSaw); i++)
        {
            police.Do("wait 0.5");
            Thread.Sleep(10);
            taxi.Do("wait 0.5");
            Thread.Sleep(10);
            p = police.Do("show");
            t = taxi.Do("show");
            policeSaw |= p.Contains("[Canvas/_UIContainer/SuspectEliminatedPanel]");
            taxiSaw |= t.Contains("[Canvas/_UIContainer/SuspectEliminatedPanel]");
            policeSaw20 |= p.Contains("TaxiAsMultiplayerOpponent(Clone)/healthPercentage: \"20\"");
            policeCounted |= p.Contains("EnemiesEliminated: \"1\"");
            int before = braking == taxi ? taxiBehind : policeBehind;
            taxiBehind = Behind(p, "TaxiAsMultiplayerOpponent");
            policeBehind = Behind(t, "PoliceAsMultiplayerOpponent");
            int now = braking == taxi ? taxiBehind : policeBehind;
            if (now > 200 && now != before)
            {
                braking.Do("up BrakePointerListener");
                driving.Do("down BrakePointerListener");
                (braking, driving) = (driving, braking);
            }
        }
        Assert.True(policeSaw && taxiSaw, "the taxi was not eliminated on both sides");
        Assert.True(policeSaw20, "the police's host did not show the taxi's health after the rams");
        Assert.True(policeCounted, "the police's HUD did not count the elimination");
        police.Do("wait 1");
        taxi.Do("wait 1");
        Assert.Equal(1, police.Saved("TotalSuspectsEliminated"));
        Assert.Equal(1, taxi.Saved("TotalSuspectsEliminated"));

        // The police boosts: its health, sent as a share of the stake's 200, drains on the taxi's host until the police is
        // eliminated there as its own game ends.
        police.Do("down NitrousPointerListener");
        police.Do("wait 100");
        Thread.Sleep(100);
        taxi.Do("wait 0.02");
        Assert.Matches("PoliceAsMultiplayerOpponent\\(Clone\\)/healthPercentage: \"[1-9]\\d?\"", taxi.Do("show"));
        police.Do("wait 120");
        Thread.Sleep(100);
        taxi.Do("wait 0.02");
        p = police.Do("show");
        Assert.Contains("[Canvas/_UIContainer/GameOverPanel]", p);
        Assert.Contains("[Canvas/_UIContainer/PoliceEliminatedPanel]", t = taxi.Do("show"));
        Assert.Contains("EnemiesEliminated: \"1\"", t);

        // Once the police-eliminated panel has shown, the taxi's run ends too; each game over counts its one elimination.
        Assert.Contains("[Canvas/_UIContainer/GameOverPanel]", t = taxi.Do("wait 3") + taxi.Do("show"));
        foreach (string over in new[] { p, t })
        {
            Assert.Contains("SuspectsEliminated: \"SUSPECTS ELIMINATED:1\"", over);
            Assert.Contains("EarnedCoins: \"150\"", over);
        }

        // The taxi leaves for the menu; the room ends on both sides.
        taxi.Do("GameOverScreenPanel.MainMenuButtonPressed");
        Assert.Contains("scene MainMenu", taxi.Do("wait 3"));
        for (int i = 0; i < 50 && !police.Errors.Contains("Opponent left the room"); i++) { Thread.Sleep(20); police.Do("wait 0.1"); }
        Assert.Contains("Left the room", police.Errors);
        Assert.Contains("Left the room", taxi.Errors);
        Assert.DoesNotContain("Exception", police.Errors + taxi.Errors);
    }

    // Each role in its own chase, fed the other car's positions as the room delivers them: the arrow to a car far ahead
    // goes once that car is no longer far ahead, even when its position jumps behind this one.
    [Fact]
    public void TheAheadArrowShowsOnlyWhileTheOpponentIsFarAhead()
    {
        foreach (var role in new[] { MultiplayerManager.MultiplayerModeType.POLICE_AS_PLAYER, MultiplayerManager.MultiplayerModeType.TAXI_AS_PLAYER })
        {
            Game.ToMainMenu();
            // The modes as a connected room sets them.
            MainMenuNew.currentMainGameMode = MainMenuNew.MainGameMode.DASH_MODE;
            MainMenuNew.currentSubGameMode = MainMenuNew.SubGameMode.MULTIPLAYER;
            MainMenuNew.currentHuntMode = (MainMenuNew.HuntModeType)Enum.Parse(typeof(MainMenuNew.HuntModeType), role.ToString());
            MultiplayerManager.instance.currentMultiplayerRole = role;
            Engine.Run(() => UnityEngine.SceneManagement.SceneManager.LoadScene("Ingame"));
            Game.RunUntil(() => Application.loadedLevelName == "Ingame" && !UIControl.isCountdownGoingOn, 10f, "the chase");
            GameObject ahead = (role == MultiplayerManager.MultiplayerModeType.POLICE_AS_PLAYER ? UnityEngine.Object.FindObjectOfType<TaxiAsMultiplayerOpponent>().opponentAheadArrow
                : UnityEngine.Object.FindObjectOfType<PoliceAsMultiplayerOpponent>().opponentAheadArrow).gameObject;
            foreach (float gap in new[] { 2000f, 100f, 2000f, -500f })
            {
                byte[] data = new byte[9];
                data[0] = (byte)'P';
                BitConverter.GetBytes(GamePlayController.distanceTravelled + gap).CopyTo(data, 5);
                MultiplayerManager.instance.OnRealTimeMessageReceived(true, "opponent", data);
                Scenes.Run(0.1f);
                Assert.Equal(gap > 1000f, ahead.activeSelf);
            }
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void TheBetScreenOpensARoomOnlyWhenTheCoinsCoverTheStake()
    {
        Environment.SetEnvironmentVariable("CHASE_GPGS_RELAY", "127.0.0.1:" + FreePort());
        Game.ToMainMenu();
        Commands.Execute("open BetSelectionScreen");
        GeneralManager.instance.SetTotalCoins(999);
        Commands.Execute("BetSelection.StartMultiplayerWith1000Bet");
        Scenes.Run(0.1f);
        Assert.Equal(GeneralManager.BET_AMOUNT.NONE, GeneralManager.instance.currentBetAmount);
        Assert.False(MultiplayerManager.instance.IsGPGSReadyToUse());
        GeneralManager.instance.SetTotalCoins(1500);
        Commands.Execute("BetSelection.StartMultiplayerWith1500Bet");
        Scenes.Run(0.1f);
        Assert.Equal(GeneralManager.BET_AMOUNT.BET_AMOUNT_1500, GeneralManager.instance.currentBetAmount);
        Assert.True(MultiplayerManager.instance.IsGPGSReadyToUse());
        MultiplayerManager.instance.LeaveRoom();
        Assert.Empty(Engine.Exceptions);
    }
}
