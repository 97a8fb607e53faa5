using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens a scene as the start builds it, runs frames and gives input through the start's
/// commands, then checks what the scripts did.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Filled by Board and used by Set and by the tests that read board.objects slots; tests that
    /// skip Board leave it null.
    /// </summary>
    Instantiate board;

    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        // Application.Quit clears this static flag. Without the reset, any test run after the quit
        // test would start with it false.
        Player.running = true;
    }

    static void Run(params string[] commands)
    {
        // Commands run in the given order, which keeps click pairs such as an own tile followed by
        // its target intact.
        foreach (string command in commands)
            Program.Command(command);
    }

    static GameObject Tile(int index)
    {
        return GameObject.Find("Tile " + index);
    }

    static int Index(GameObject tile)
    {
        // Removes the five characters of "Tile ", so "Tile 12" gives 12; int.Parse throws if what
        // is left is not a number.
        return int.Parse(tile.name.Remove(0, 5));
    }

    static float Health(int index)
    {
        return Tile(index).GetComponent<TileHealthManager>().Health;
    }

    static string Material(int index)
    {
        // The renderer is child 1 of the tile's first child, so reordering those children breaks
        // every material assertion.
        return Tile(index).transform.GetChild(0).GetChild(1).GetComponent<Renderer>().material.name;
    }

    static Controls Controls()
    {
        return GameObject.Find("GameControl").GetComponent<Controls>();
    }

    static GameObject[] ActiveTiles()
    {
        // Inactive level slots that share an index are left out, so each tile index should appear
        // once.
        return Player.objects.Where(tile => tile.activeInHierarchy && tile.GetComponent<Tile>() != null).ToArray();
    }

    /// <summary>
    /// Opens the game, waits into the first turn (player 1's) and makes the start tiles neutral
    /// with no health. Returns the tile nearest the camera, then its neighbours, nearest the camera
    /// first, then a tile facing the camera that is no neighbour.
    /// </summary>
    int[] Board()
    {
        Player.Open("New Scene");
        Run("wait 5.1");
        board = GameObject.Find("Center").GetComponent<Instantiate>();
        // Only the two start tiles have a tag other than "Tile"; clearing them leaves each test to
        // place its own owners with Set.
        foreach (GameObject tile in ActiveTiles())
            if (tile.tag != "Tile")
                Set(Index(tile), 0, 0);
        Vector3 camera = Camera.main.transform.position;
        GameObject[] front = ActiveTiles().OrderBy(tile => Vector3.Distance(tile.transform.position, camera)).ToArray();
        // front[0] is at distance 0 from itself, so near begins with the nearest tile, and Where
        // keeps the distance order for the neighbours inside the 0.4 radius.
        GameObject[] near = front.Where(tile => Vector3.Distance(tile.transform.position, front[0].transform.position) < 0.4f).ToArray();
        // The appended tile is the nearest one outside that radius; the selection test takes it as
        // its far tile through tiles[^1].
        return near.Append(front.First(tile => !near.Contains(tile))).Select(Index).ToArray();
    }

    void Set(int index, int slot, float health)
    {
        // The level changes first and health is written afterwards, because the level change
        // gathers the other slots' health (6 plus 2 becomes 8 in the board test) and would carry
        // along any value written earlier.
        board.changeLevelofTile(index, slot);
        board.objects[index, slot].GetComponent<TileHealthManager>().Health = health;
    }

    [Fact]
    public void MenuAndBackButtonsLoadTheirScenesAndQuitEndsTheGame()
    {
        // Each menu button method is paired with the scene it is expected to open.
        foreach ((string method, string scene) in new[] { ("PlayGame", "New Scene"), ("Opencredits", "credits"), ("OpenTutorial", "tutorial") })
        {
            Player.Open("menu");
            Run("press Menu " + method);
            Assert.Equal(scene, Player.sceneName);
        }
        foreach (string scene in new[] { "credits", "tutorial", "civwon", "naturewon" })
        {
            Player.Open(scene);
            Run("press Back OpenMenu");
            Assert.Equal("menu", Player.sceneName);
        }
        // Pressed in the "menu" scene left open by the last Back press.
        Run("press Menu QuitGame");
        Assert.False(Player.running);
    }

    [Fact]
    public void HoverGrowsAButtonByATenthACallAndLeavingSetsItToOne()
    {
        Player.Open("menu");
        // Two calls starting from 1 give 1.2 at a tenth each; the tolerance absorbs float
        // rounding.
        Run("press Play ButtonScale", "press Play ButtonScale");
        Assert.Equal(1.2f, GameObject.Find("Play").transform.localScale.x, 0.001f);
        Run("press Play ButtonReScale");
        Assert.Equal(1f, GameObject.Find("Play").transform.localScale.y);
    }

    [Fact]
    public void MenuGlobeHoldsATileFacingTheCentreAtEachVertexButTheExceptions()
    {
        Player.Open("menu");
        Run("wait 0.02");
        Transform globe = GameObject.Find("Globe").transform;
        // The default layout is expected to have 98 tiles and to exclude Tile 4; with inverted
        // exceptions it has 64 and includes Tile 4.
        Assert.Equal(98, globe.childCount);
        Transform[] tiles = Enumerable.Range(0, globe.childCount).Select(globe.GetChild).ToArray();
        Assert.Contains(tiles, tile => tile.name == "Tile 0");
        Assert.DoesNotContain(tiles, tile => tile.name == "Tile 4");
        foreach (Transform tile in tiles)
        {
            Assert.Equal(0.1f, tile.localScale.x);
            // A dot product above 0.999 puts the tile's forward axis within about 2.6 degrees of
            // the direction to the globe's centre.
            Assert.True(Vector3.Dot(tile.rotation * Vector3.forward, (globe.position - tile.position).normalized) > 0.999f);
        }

        Player.Open("menu");
        // Setting the flag between Open and the first frame still takes effect, because
        // Player.Frame, not Open, runs each script's Start.
        GameObject.Find("Globe").GetComponent<InstanceHexagon>().InvertExceptions = true;
        Run("wait 0.02");
        Assert.Equal(64, GameObject.Find("Globe").transform.childCount);
        Assert.NotNull(GameObject.Find("Tile 4"));
    }

    [Fact]
    public void BoardHasOneActiveSlotPerTileTwoStartTilesAndChangeLevelGathersHealth()
    {
        Player.Open("New Scene");
        Run("wait 0.02");
        GameObject[] tiles = ActiveTiles();
        Assert.Equal(98, tiles.Select(Index).Distinct().Count());
        // A distinct count equal to the length shows that no index has two active slots.
        Assert.Equal(98, tiles.Length);
        Assert.Single(tiles, tile => tile.tag == "Nature1");
        Assert.Single(tiles, tile => tile.tag == "City1");
        Assert.Equal(96, tiles.Count(tile => tile.tag == "Tile"));

        Instantiate board = GameObject.Find("Center").GetComponent<Instantiate>();
        int index = Index(tiles.First(tile => tile.tag == "Tile"));
        // Worked case: 6 in slot 0 plus 2 in slot 4 gathers to 8 at slot 1 (Nature1), and slot 0
        // is zeroed and deactivated.
        board.objects[index, 0].GetComponent<TileHealthManager>().Health = 6;
        board.objects[index, 4].GetComponent<TileHealthManager>().Health = 2;
        board.changeLevelofTile(index, 1);
        Assert.Equal("Nature1", Tile(index).tag);
        Assert.Equal(8, Health(index));
        Assert.Equal(0, board.objects[index, 0].GetComponent<TileHealthManager>().Health);
        Assert.False(board.objects[index, 0].activeSelf);
    }

    [Fact]
    public void TurnsFollowAPauseAndSwitchPlayerWithTheTimerBarAndLabels()
    {
        Player.Open("New Scene");
        Run("wait 1");
        RoundManager rounds = GameObject.Find("GameControl").GetComponent<RoundManager>();
        GameObject bar = rounds.Canvas.transform.GetChild(0).GetChild(0).gameObject;
        Text label = GameObject.Find("Player").GetComponent<Text>();
        GameObject health = GameObject.FindGameObjectsWithTag("HealthText")[0];
        Assert.False(rounds.RoundTimeCounter);
        Assert.Equal(Color.red, bar.GetComponent<Image>().color);
        Assert.Equal(160, bar.GetComponent<RectTransform>().sizeDelta.x, 1f);
        Assert.False(health.transform.GetChild(0).gameObject.activeSelf);

        // Twenty seconds in, player 1's turn is expected to be running, with the bar white and 100
        // wide.
        Run("wait 19");
        Assert.True(rounds.RoundTimeCounter);
        Assert.Equal(Color.white, bar.GetComponent<Image>().color);
        Assert.Equal(100, bar.GetComponent<RectTransform>().sizeDelta.x, 1f);
        Assert.Equal(5, bar.GetComponent<RectTransform>().sizeDelta.y);
        Assert.True(health.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Civilization", label.text);

        // At 35.1 seconds the turn has ended and player 2 (Nature) is up. The counter stays off
        // through the pause until 40.1 seconds.
        Run("wait 15.1");
        Assert.False(rounds.RoundTimeCounter);
        Assert.Equal(2, rounds.player);
        Assert.Equal("Nature", label.text);
        Run("wait 5");
        Assert.True(rounds.RoundTimeCounter);
    }

    [Fact]
    public void HealthGrowsAtTheLevelsRateAndTheTileFollowsItsLevel()
    {
        int tile = Board()[0];
        Set(tile, 4, 9);
        Run("wait 0.5");
        // From 9, a rise to 9.5 in 0.5 seconds is one unit per second at slot 4. After 1.1 seconds
        // the health passes 10 and the tile becomes City2; one more second takes it to about 12.2.
        Assert.Equal(9.5f, Health(tile), 0.05f);
        Assert.Equal(Mathf.RoundToInt(Health(tile)).ToString(), Tile(tile).transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Run("wait 0.6");
        Assert.Equal("City2", Tile(tile).tag);
        Assert.True(board.objects[tile, 5].activeSelf);
        Run("wait 1");
        Assert.Equal(12.2f, Health(tile), 0.05f);

        TileHealthManager level2 = Tile(tile).GetComponent<TileHealthManager>();
        level2.Health = 5;
        // Called directly because the assertions follow at once, with no frame run in between.
        level2.CheckTileLevel();
        Assert.True(board.objects[tile, 4].activeSelf);
        Assert.Equal("City1", Tile(tile).tag);
        Run("wait 1");
        // Back at City1, the health rises from 5 to 6 in one second, the slot 4 rate again.
        Assert.Equal(6, Health(tile), 0.05f);

        Tile(tile).GetComponent<TileHealthManager>().Health = 25;
        Tile(tile).GetComponent<TileHealthManager>().CheckTileLevel();
        Assert.Equal("City3", Tile(tile).tag);
    }

    [Fact]
    public void SelectingHighlightsAnOwnTileAndItsNeighboursDuringATurnOnly()
    {
        int[] tiles = Board();
        int own = tiles[0], enemy = tiles[1], neutral = tiles[2], far = tiles[^1];
        GameObject.Find("GameControl").GetComponent<UnitManager>().HealthRegain_1 = 0;
        Set(own, 4, 3);
        Set(enemy, 1, 3);
        Run("wait 0.02", "click " + enemy);
        // On player 1's turn, clicking a Nature tile leaves its standard material, so nothing is
        // selected.
        Assert.Equal("Nature1_Standard", Material(enemy));

        Run("click " + own);
        Assert.Equal("Selection", Material(own));
        Assert.Equal("Selection_Neighbors", Material(enemy));
        Assert.Equal("Selection_Neighbors", Material(neutral));
        Assert.NotEqual("Selection_Neighbors", Material(far));

        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // far is not a neighbour, so clicking it while own is selected logs "Illegal Selection"
        // and clears every highlight.
        Run("click " + far);
        // Restores standard output, so later output is no longer captured in log.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Illegal Selection", log.ToString());
        Assert.Equal("City1_Standard", Material(own));
        Assert.Equal("Nature1_Standard", Material(enemy));
        Assert.Equal("Tile_Neutral", Material(neutral));

        // Board's 5.1 seconds plus 0.02 and 30 reach about 35.1, the end of player 1's turn in the
        // turn test.
        Run("click " + own, "wait 30");
        Assert.Equal("City1_Standard", Material(own));
        Assert.Equal("Tile_Neutral", Material(neutral));
        AudioSource sound = GameObject.Find("GameControl").GetComponent<AudioSource>();
        // Cleared first, so the assertion shows that this click, made outside a turn, started the
        // sound.
        sound.isPlaying = false;
        Run("click " + own);
        Assert.True(sound.isPlaying);
        Assert.Equal("City1_Standard", Material(own));

        // About 5 seconds later player 2's turn runs, so the Nature tile can now be selected.
        Run("wait 5", "click " + enemy);
        Assert.Equal("Selection", Material(enemy));
    }

    [Fact]
    public void ReinforceAndClaimMoveHalfTheRoundedHealth()
    {
        int[] tiles = Board();
        int own = tiles[0], other = tiles[1], neutral = tiles[2];
        Set(own, 4, 9.3f);
        Set(other, 4, 2);
        Run("wait 0.02", "click " + own, "click " + other);
        Assert.Equal(5.36f, Health(own), 0.01f);
        Assert.Equal(6.06f, Health(other), 0.01f);

        Run("click " + own, "click " + neutral);
        // Clicking a neutral neighbour claims it as City1 at slot 4 with 2 health, and own drops
        // from about 5.36 to 3.4.
        Assert.Equal("City1", Tile(neutral).tag);
        Assert.True(board.objects[neutral, 4].activeSelf);
        Assert.Equal(2, Health(neutral), 0.01f);
        Assert.Equal(3.4f, Health(own), 0.01f);
    }

    [Fact]
    public void CivilizationAttacksTakeHalfOffBothAndCaptureAtPointNineOrLessUntilItWins()
    {
        int[] tiles = Board();
        int own = tiles[0], strong = tiles[1], weak = tiles[2];
        Set(own, 6, 22.2f);
        Set(strong, 2, 15);
        Set(weak, 2, 11);
        Run("wait 0.02", "click " + own, "click " + strong);
        // The stronger Nature tile survives with about 4.1 health and keeps its tag, so no capture
        // is counted.
        Assert.Equal("Nature1", Tile(strong).tag);
        Assert.Equal(4.1f, Health(strong), 0.05f);
        Assert.Equal("City2", Tile(own).tag);
        Assert.Equal(0, Controls().CounterPlayer1);

        Set(own, 6, 27);
        Run("click " + own, "click " + weak);
        // The weaker tile is captured as City1 at slot 4 with 2 health, which moves the counters
        // to 1 and -1.
        Assert.Equal("City1", Tile(weak).tag);
        Assert.True(board.objects[weak, 4].activeSelf);
        Assert.Equal(2, Health(weak), 0.05f);
        Assert.Equal(1, Controls().CounterPlayer1);
        Assert.Equal(-1, Controls().CounterPlayer2);

        // With the counter preset to 2, one more capture of strong is expected to load "civwon".
        Controls().CounterPlayer1 = 2;
        Tile(own).GetComponent<TileHealthManager>().Health = 19;
        Run("click " + own, "click " + strong);
        Assert.Equal("civwon", Player.sceneName);
    }

    [Fact]
    public void NatureAttacksAndClaimsOnItsTurnAndWinsAtScoreBedingung()
    {
        int[] tiles = Board();
        int own = tiles[0], enemy = tiles[1], neutral = tiles[2];
        // Board's 5.1 seconds plus 35 make 40.1, the point at which the turn test sees player 2's
        // turn running.
        Run("wait 35");
        Set(own, 2, 16);
        Set(enemy, 5, 12);
        Run("wait 0.02", "click " + own, "click " + enemy);
        Assert.Equal("City1", Tile(enemy).tag);
        Assert.Equal(4.1f, Health(enemy), 0.05f);
        Assert.Equal(0, Controls().CounterPlayer2);
        Assert.Equal("Nature1", Tile(own).tag);

        Run("click " + own, "click " + neutral);
        Assert.Equal("Nature1", Tile(neutral).tag);
        Assert.Equal(4, Health(neutral), 0.05f);

        Set(enemy, 4, 3.4f);
        Tile(own).GetComponent<TileHealthManager>().Health = 9;
        Run("click " + own, "click " + enemy);
        Assert.Equal("Nature1", Tile(enemy).tag);
        // Nature captures the City1 tile at 3.4 with its own 9, leaving the captured tile at about
        // 1.
        Assert.Equal(1, Health(enemy), 0.05f);
        Assert.Equal(1, Controls().CounterPlayer2);

        Controls().CounterPlayer2 = 2;
        Set(enemy, 4, 1);
        Run("click " + own, "click " + enemy);
        Assert.Equal("naturewon", Player.sceneName);
    }

    [Fact]
    public void CameraTurnsRoundTheGlobeOnlyInATurnAndZoomStaysWithinBounds()
    {
        Player.Open("New Scene");
        Run("wait 0.02");
        Transform camera = Camera.main.transform;
        Vector3 start = camera.position;
        // At about 1 second, before any turn, a drag leaves the camera where it was.
        Run("drag 10 0", "wait 1");
        Assert.Equal(start, camera.position);

        // At about 5.1 seconds the turn runs, so the drag takes effect.
        Run("wait 4.1", "drag 10 0");
        Vector3 turned = camera.position;
        Run("wait 0.02");
        // The camera keeps moving on later frames after the drag and has stopped by about ten
        // seconds later.
        Assert.NotEqual(turned, camera.position);
        Run("wait 10");
        Vector3 stopped = camera.position;
        Run("wait 1");
        Assert.Equal(stopped.x, camera.position.x, 0.001f);
        // The camera stays on a sphere of radius 3 about the world origin.
        Assert.Equal(3, camera.position.magnitude, 0.001f);
        Assert.True(Vector3.Distance(start, stopped) > 1);

        Run("scroll 1");
        // One scroll step gives 35; the larger steps that follow are expected to clamp at 15 and
        // 80.
        Assert.Equal(35, Camera.main.fieldOfView, 0.001f);
        Run("scroll 10");
        Assert.Equal(15, Camera.main.fieldOfView);
        Run("scroll -10");
        Assert.Equal(80, Camera.main.fieldOfView);

        Run("drag 0 -1000");
        // 3·sin(80°) ≈ 2.954, so a large downward drag caps the camera at 80 degrees of elevation
        // on its radius 3 orbit.
        Assert.Equal(3 * Math.Sin(80 * Math.PI / 180), camera.position.y, 0.001);
    }

    [Fact]
    public void HealthLabelsFaceTheCamera()
    {
        Player.Open("New Scene");
        Run("wait 5.1", "drag 10 5", "wait 0.5");
        Transform camera = Camera.main.transform;
        foreach (GameObject label in GameObject.FindGameObjectsWithTag("HealthText"))
            Assert.True(Vector3.Dot(label.transform.rotation * Vector3.forward, (label.transform.position - camera.position).normalized) > 0.999f);
    }
}
