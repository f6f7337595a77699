/*
 * Loads scene_0 through the Shell to check a whole match. It covers three alliances of three
 * nations with one human player, the highlight and superweapon HUD buttons, research and build
 * timers, and rockets and satellites. It also covers the computer players' choices and the
 * game-over analytics. Load fixes the AI's random seed and, by default, an act interval so large
 * that computer players move only when a test calls Act. Tests find objects by name and read the
 * shown text and sprite, so they check what the player sees.
 */
using System.Linq;
using AI;
using FirstStrike.Player;
using Models;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Name of the superweapon HUD button; its status text and progress bar are found by appending
    /// "Status" and "Progress".
    /// </summary>
    private const string SW = "Do_NewSuperWeapon_";
    private const string HL = "Do_Highlight_";

    /// <summary>
    /// The settings are set before the scene loads, and the half second run lets the scene start
    /// before the Game is returned.
    /// </summary>
    private static Game Load(bool quiet = true, string alliance = null)
    {
        // float.MaxValue keeps the computer from acting on its own timer; quiet false gives it a
        // ten second interval.
        AISettings.CPU_ACT_INTERVAL = quiet ? float.MaxValue : 10f;
        // A fixed seed makes the computer's random choices repeat from run to run.
        AISettings.Random = new System.Random(3);
        // null keeps the default player alliance, which the first test shows is West.
        PlayerSelection.Instance.Alliance = alliance;
        SceneLoader.LoadScene0();
        Host.Run(0.5f);
        return Shell.Instance.Game;
    }

    private static NationModel Nation(string name)
    {
        return Shell.Instance.Game.Alliances.SelectMany(a => a.Nations).First(n => n.Name == name);
    }

    private static string Text(string button)
    {
        // shownText is what Commit displayed, so this checks the text after any cut to maxChars.
        return GameObject.Find(button + "Status").GetComponent<tk2dTextMesh>().shownText;
    }

    private static string Sprite()
    {
        tk2dSprite sprite = GameObject.Find(SW).GetComponent<tk2dSprite>();
        // Maps the current spriteId back to its name, so assertions compare sprite names, not ids.
        return sprite.spriteNames[sprite.spriteId];
    }

    private static bool BarShown(string button)
    {
        // The bar counts as shown when the Renderer on its front sprite is enabled.
        return GameObject.Find(button + "Progress").GetComponent<ProgressbarMenu>().front.GetComponent<Renderer>().enabled;
    }

    private static void Click(string name)
    {
        // A click is simulated by sending OnMouseDown to the named object.
        GameObject.Find(name).SendMessage("OnMouseDown");
    }

    private static void Target(string nation)
    {
        // Targets a nation as the human player, through the PlayerView on Player1Control.
        GameObject.Find("Player1Control").GetComponent<PlayerView>().TargetNation(Nation(nation));
    }

    private static NRocket[] Rockets(AllianceModel from)
    {
        // Rockets in flight are gathered from the children of the IntroRocket object; filtering by
        // alliance separates each side's launches.
        return GraphicsManager.Instance.IntroRocket.GetComponentsInChildren<NRocket>().Where(r => r.alliance == from).ToArray();
    }

    private static void Upgrade(TechTree tree, TechTree.Branches a, TechTree.Branches b)
    {
        // Alternates the two branches, five upgrades each, bringing the tree to the level at which
        // the tests go on to research or find a superweapon.
        for (int i = 0; i < 5; i++)
        {
            tree.Upgrade(a);
            tree.Upgrade(b);
        }
    }

    /// <summary>
    /// Makes a computer player take one turn at once; the cast requires the alliance's player to be
    /// an NPlayer.
    /// </summary>
    private static void Act(AllianceModel alliance)
    {
        ((NPlayer)alliance.GetPlayer()).Act();
    }

    private static void OutOfAction(AllianceModel alliance)
    {
        // Puts every nation of the alliance out of action, the condition the game-over test
        // checks.
        alliance.Nations.ForEach(n => n.PutOutOfAction());
    }

    [Fact]
    public void ShellStartsAlliancesPlayersHudAndAnalytics()
    {
        Game game = Load();

        Assert.Equal(new[] { "West", "East", "South" }, game.Alliances.Select(a => a.Name));
        Assert.All(game.Alliances, a => Assert.Equal(3, a.Nations.Count));
        Assert.IsType<HumanPlayer>(game.GetPlayerAlliance().GetPlayer());
        // Index 0 is West, the human player; index 1, East, and index 2, South, are computer
        // players.
        Assert.IsType<CPUPlayer>(game.Alliances[1].GetPlayer());
        Assert.True(game.GetPlayerAlliance().SuperWeaponManager.IsHuman);
        Assert.False(game.Alliances[2].SuperWeaponManager.IsHuman);
        Assert.Equal("Locked", Text(HL));
        Assert.Equal("Locked", Text(SW));
        // Loading sends exactly three hits: game start, the player's alliance as custom dimension,
        // and the number of computer enemies, 2, as custom metric.
        Assert.Equal(new[] { "v=1&t=event&ec=Game&ea=Start&ev=-1", "v=1&t=screenview&cd1=West&cd=fakeScreenCustDim", "v=1&t=screenview&cm1=2&cd=fakeScreenCustMet" }, Analytics.gua.sent);

        // Loading again with an alliance chosen makes that alliance the player's.
        Assert.Equal("East", Load(alliance: "East").GetPlayerAlliance().Name);
    }

    [Fact]
    public void SuperWeaponIsResearchedBuiltAndFiredThroughItsButton()
    {
        Game game = Load();
        AllianceModel west = game.GetPlayerAlliance();
        TechTree tree = west.GetTechTree();
        Assert.Equal("Superweapon_Idle", Sprite());
        Upgrade(tree, TechTree.Branches.RECON, TechTree.Branches.EFFICIENCY);
        // After the upgrades the button reads Unresearched until research is started.
        Assert.Equal("Unresearched", Text(SW));

        west.SuperWeaponManager.ResearchSuperWeapon(SuperWeaponTypes.TSAR);
        Assert.Equal("Researching", Text(SW));
        Assert.True(BarShown(SW));
        // 60.5 seconds are enough for TSAR research to finish; the build below finishes within
        // 30.5 more.
        Host.Run(60.5f);
        Assert.Equal("TSAR_CanBuild", Sprite());
        Assert.Equal("Ready to build", Text(SW));

        Click(SW);
        Assert.Equal("Building", Text(SW));
        Host.Run(30.5f);
        Assert.Equal("TSAR_CanUse", Sprite());
        Assert.Equal("Ready", Text(SW));

        Click(SW);
        // Gallia is one of West's own nations (the satellite test launches at it for West), so
        // targeting it launches nothing.
        Target("Gallia");
        Assert.Empty(Rockets(west));
        Click(SW);
        Target("Dacia");
        // One TSAR rocket is fired and the weapon returns to CanBuild, so it is spent after a
        // single use; Dacia is destroyed within six seconds.
        Assert.Equal("Rocket_TSAR", Rockets(west).Single().gameObject.name);
        Assert.Equal(TechTreeSuperWeapon.WeaponStates.CanBuild, tree.GetSuperWeaponState(SuperWeaponTypes.TSAR));
        Assert.Equal("TSAR_CanBuild", Sprite());
        Host.Run(6f);
        Assert.Equal(NationState.States.destroyed, Nation("Dacia").CurrentState);
    }

    [Fact]
    public void ReusableSuperWeaponComesHomeOrIsLostWhenShotDown()
    {
        Game game = Load();
        AllianceModel west = game.GetPlayerAlliance();
        // With these upgrades SATELLITE can be researched; research finishes within 45.5 seconds
        // and building within 20.5.
        Upgrade(west.GetTechTree(), TechTree.Branches.MISSILE, TechTree.Branches.NATION);
        west.SuperWeaponManager.ResearchSuperWeapon(SuperWeaponTypes.SATELLITE);
        Host.Run(45.5f);
        Click(SW);
        Host.Run(20.5f);

        Click(SW);
        Target("Elysia");
        Host.Run(9f);
        // The satellite destroys only its target: Elysia falls while Frisia stays active, and the
        // weapon comes back as CanUse, ready again.
        Assert.Equal(NationState.States.destroyed, Nation("Elysia").CurrentState);
        Assert.Equal(NationState.States.active, Nation("Frisia").CurrentState);
        Assert.Equal("SATELLITE_CanUse", Sprite());
        Assert.Equal("Ready", Text(SW));

        Click(SW);
        Target("Garamantia");
        Host.Frame(0.1f);
        // SatelliteList is keyed by alliance name; shooting down West's satellite in flight sends
        // the weapon back to CanBuild and spares its target.
        Satellite.SatelliteList["West"].GotHit();
        Host.Frame(0.1f);
        Assert.Equal("SATELLITE_CanBuild", Sprite());
        Assert.Equal(NationState.States.active, Nation("Garamantia").CurrentState);
    }

    [Fact]
    public void HighlightUnlocksAtRecon2AndCoolsDownAfterAClick()
    {
        Game game = Load();
        TechTree tree = game.GetPlayerAlliance().GetTechTree();
        int raised = 0;
        System.EventHandler count = (sender, e) => raised++;
        HighlightController.HighlightEvent += count;

        Click(HL);
        // One RECON upgrade still leaves the button Locked; the second unlocks it.
        tree.Upgrade(TechTree.Branches.RECON);
        Assert.Equal("Locked", Text(HL));
        tree.Upgrade(TechTree.Branches.RECON);
        Assert.Equal("Ready", Text(HL));

        // The second click lands in cooldown and, like the earlier click while Locked, raises no
        // event, so the count stays at 1.
        Click(HL);
        Click(HL);
        Assert.Equal(1, raised);
        Assert.Equal("Cooldown", Text(HL));
        Assert.True(BarShown(HL));
        // Cooldown ends within 60.5 seconds, and its bar is hidden when it does.
        Host.Run(60.5f);
        Assert.Equal("Ready", Text(HL));
        Assert.False(BarShown(HL));
        Click(HL);
        Assert.Equal(2, raised);
        // HighlightEvent is static, so the handler is removed to keep it from counting events in
        // later tests.
        HighlightController.HighlightEvent -= count;
    }

    [Fact]
    public void StopCancelsTheSuperWeaponTimerAndResetLocksTheHud()
    {
        Game game = Load();
        AllianceModel west = game.GetPlayerAlliance();
        Upgrade(west.GetTechTree(), TechTree.Branches.RECON, TechTree.Branches.EFFICIENCY);
        west.SuperWeaponManager.ResearchSuperWeapon(SuperWeaponTypes.TSAR);

        // Stop cancels the running research: after 61 seconds TSAR is still CanResearch, while the
        // highlight button, unlocked by the RECON upgrades, reads Ready.
        game.Stop();
        Host.Run(61f);
        Assert.Equal(TechTreeSuperWeapon.WeaponStates.CanResearch, west.GetTechTree().GetSuperWeaponState(SuperWeaponTypes.TSAR));
        Assert.Equal("Ready", Text(HL));

        // Reset returns both HUD buttons to Locked and the superweapon sprite to idle.
        game.Reset();
        Assert.Equal("Locked", Text(HL));
        Assert.Equal("Locked", Text(SW));
        Assert.Equal("Superweapon_Idle", Sprite());
    }

    [Fact]
    public void PlayersFirstStrikeLaunchesFromEveryNationAndTheStruckComputerCounterstrikes()
    {
        // This test runs with the computer's ten second act timer on.
        Game game = Load(quiet: false);
        AllianceModel west = game.GetPlayerAlliance();
        // With Gallia out of action, West's strike comes from its two remaining nations: one
        // Cruise and one ICBM rocket.
        Nation("Gallia").PutOutOfAction();
        // Albion is a West nation, so targeting it launches nothing.
        Target("Albion");
        Assert.Empty(Rockets(west));

        Target("Borealia");
        Assert.Equal(new[] { "Rocket_Cruise", "Rocket_ICBM" }, Rockets(west).Select(r => r.gameObject.name).OrderBy(n => n));
        NRocket cruise = Rockets(west).First(r => r.gameObject.name == "Rocket_Cruise");
        Host.Frame(0.1f);
        // One frame after launch the West cruise rocket is already flagged for interception.
        Assert.True(cruise.IsFlaggedForInterception);
        Host.Run(3f);
        // A destroyed object compares equal to null through Unity's overloaded ==, so this checks
        // the rocket was removed within three seconds.
        Assert.True(cruise == null);
        Assert.Equal(NationState.States.destroyed, Nation("Borealia").CurrentState);
        // East's counterstrike shows as two East rockets whose target x is at most zero.
        Assert.Equal(2, Rockets(game.Alliances[1]).Count(r => r.target.x <= 0f));
    }

    [Fact]
    public void ComputerFirstStrikesThenDefendsAndAttacksOnlyWithinRange()
    {
        Game game = Load();
        AllianceModel east = game.Alliances[1];
        AllianceModel south = game.Alliances[2];
        NationModel albion = Nation("Albion");
        NationModel dacia = Nation("Dacia");
        // With South out of action East's only enemy is West, and its first turn puts three
        // rockets on Albion's exact position.
        OutOfAction(south);
        Act(east);
        Host.Run(1.1f);
        Assert.Equal(3, Rockets(east).Count(r => (r.target - albion.Position).sqrMagnitude == 0f));

        albion.RocketBase.FireRocket(dacia.Position, false, Weapon.WeaponType.Cruise, albion, dacia);
        NRocket incoming = Rockets(game.Alliances[0]).Single();
        // East's next turn defends: it flags the incoming West cruise for interception, and Dacia
        // stays active.
        Act(east);
        Assert.True(incoming.IsFlaggedForInterception);
        Host.Run(6f);
        Assert.True(incoming == null);
        Assert.Equal(NationState.States.active, dacia.CurrentState);

        // A third turn attacks again, with a single rocket.
        Act(east);
        Assert.Single(Rockets(east));

        // In a fresh game South, with East out of action, faces only West; after two turns it has
        // launched nothing, since no target is within its range.
        Game far = Load();
        OutOfAction(far.Alliances[1]);
        Act(far.Alliances[2]);
        Host.Run(8f);
        Act(far.Alliances[2]);
        Assert.Empty(Rockets(far.Alliances[2]));
    }

    [Fact]
    public void ComputerResearchesBuildsAndUsesItsSuperWeapons()
    {
        Game game = Load();
        AllianceModel east = game.Alliances[1];
        AllianceModel south = game.Alliances[2];
        Upgrade(east.GetTechTree(), TechTree.Branches.RECON, TechTree.Branches.EFFICIENCY);
        Upgrade(south.GetTechTree(), TechTree.Branches.MISSILE, TechTree.Branches.NATION);
        // East's assigned superweapon is COBALT and South's is IRONDOME; both are researched and
        // built within 75.5 seconds without any call to Act.
        Assert.Equal(SuperWeaponTypes.COBALT, east.SuperWeaponManager.AssignedType);
        Host.Run(75.5f);
        Assert.Equal(TechTreeSuperWeapon.WeaponStates.CanUse, east.GetTechTree().GetSuperWeaponState(SuperWeaponTypes.COBALT));
        Assert.Equal(TechTreeSuperWeapon.WeaponStates.CanUse, south.GetTechTree().GetSuperWeaponState(SuperWeaponTypes.IRONDOME));

        // Turns repeat until a Cobalt rocket appears, at most 20, since East need not fire it on
        // its first turn.
        for (int i = 0; i < 20 && !Rockets(east).Any(r => r.gameObject.name == "Rocket_Cobalt"); i++)
            Act(east);
        Assert.Contains(Rockets(east), r => r.gameObject.name == "Rocket_Cobalt");
        Assert.Equal(TechTreeSuperWeapon.WeaponStates.CanBuild, east.GetTechTree().GetSuperWeaponState(SuperWeaponTypes.COBALT));

        // South's first turn, with nothing incoming, keeps IRONDOME; after West fires two cruises
        // at South's nations, the next turn flags both and the weapon goes back to CanBuild.
        Act(south);
        NationModel albion = Nation("Albion");
        albion.RocketBase.FireRocket(Nation("Elysia").Position, false, Weapon.WeaponType.Cruise, albion, Nation("Elysia"));
        albion.RocketBase.FireRocket(Nation("Garamantia").Position, false, Weapon.WeaponType.Cruise, albion, Nation("Garamantia"));
        Act(south);
        Assert.All(Rockets(game.Alliances[0]), r => Assert.True(r.IsFlaggedForInterception));
        Assert.Equal(TechTreeSuperWeapon.WeaponStates.CanBuild, south.GetTechTree().GetSuperWeaponState(SuperWeaponTypes.IRONDOME));
    }

    [Fact]
    public void ComputerSendsNoSatelliteWhileItsOwnWouldHitItsAlliance()
    {
        // Runs twice with the player as East, so West is a computer: first with West's satellite
        // removed from SatelliteList, then with it kept.
        for (int blocked = 0; blocked < 2; blocked++)
        {
            Game game = Load(alliance: "East");
            AllianceModel west = game.Alliances[0];
            Upgrade(west.GetTechTree(), TechTree.Branches.MISSILE, TechTree.Branches.NATION);
            Host.Run(65.5f);
            // A West satellite is created by hand and launched at Gallia; LaunchTo registers it
            // under "West".
            Satellite own = (Object.Instantiate(GraphicsManager.Instance.Aircraft(SuperWeaponTypes.SATELLITE), Vector3.zero, Quaternion.identity) as GameObject).GetComponent<Satellite>();
            own.LaunchTo(Nation("Gallia").Position, Nation("Gallia"), west);
            if (blocked == 0) Satellite.SatelliteList.Remove("West");
            for (int i = 0; i < 20; i++)
                Act(west);
            // Kept, the satellite is still the "West" entry after 20 turns, so West sent none;
            // removed, West launches its own and the entry is a different satellite.
            Assert.Equal(blocked == 1, Satellite.SatelliteList["West"] == own);
        }
    }

    [Fact]
    public void GameStopsWhenThePlayerOrAllEnemiesAreOutOfAction()
    {
        Game game = Load();
        // The player's alliance out of action ends the game within one frame, and the last hit is
        // GameOver with label Lost.
        OutOfAction(game.Alliances[0]);
        Host.Frame(0.1f);
        Assert.False(game.IsRunning);
        Assert.Equal("v=1&t=event&ec=Game&ea=GameOver&el=Lost&ev=-1", Analytics.gua.sent.Last());

        game = Load();
        // One enemy alliance down is not enough; the game stops, as Won, only once both are out of
        // action.
        OutOfAction(game.Alliances[1]);
        Host.Frame(0.1f);
        Assert.True(game.IsRunning);
        OutOfAction(game.Alliances[2]);
        Host.Frame(0.1f);
        Assert.False(game.IsRunning);
        Assert.Equal("v=1&t=event&ec=Game&ea=GameOver&el=Won&ev=-1", Analytics.gua.sent.Last());
    }
}
