/*
 * Builds each of the three scenes in code when SceneManager.LoadScene asks for it: Register maps
 * each scene name to its builder, and LoadScene runs that builder after dropping the old scene's
 * roots and before waking the new ones, so every field set here is in place by Awake. Node is the
 * common step, creating each object as a child of its parent with a local position and size in
 * canvas units. Prefabs gives each build a fresh root that holds templates, which Instantiate
 * copies later. Splash creates the GameManager that outlives later loads, and Home reads
 * GameManager.instance while building, so Splash must be loaded first.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes as their scene files would: objects, components, fields and
/// button wiring, on a 540x960 canvas. Prefabs sit under an inactive holder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first LoadScene, since LoadScene looks the builder up by scene name;
    /// calling it again only replaces the same three entries.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["Splash"] = Splash;
        SceneManager.builders["Home"] = Home;
        SceneManager.builders["Game"] = Game;
    }

    /// <summary>
    /// A null parent makes a scene root. SetParent with false keeps x and y as offsets from the
    /// parent's origin, so a child at (0, -300) sits 300 units below it; width and height default
    /// to 0.
    /// </summary>
    static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var node = new GameObject(name);
        node.transform.SetParent(parent, false);
        node.transform.localPosition = new Vector3(x, y);
        ((RectTransform)node.transform).sizeDelta = new Vector2(width, height);
        return node;
    }

    /// <summary>
    /// The player's click command finds buttons by object name, so the names given here are the
    /// words that command must use.
    /// </summary>
    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        var button = Node(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The holder is a root that is not kept across loads, so the next LoadScene drops it along
    /// with the templates beneath it.
    /// </summary>
    static Transform Prefabs()
    {
        var holder = Node("Prefabs", null);
        holder.SetActive(false);
        return holder.transform;
    }

    /// <summary>
    /// Home and Game share this; the close button is wired straight to that panel's own
    /// OnCloseClick.
    /// </summary>
    static void MakeHelp(Transform canvas)
    {
        var help = Node("HelpPanel", canvas).AddComponent<HelpPanel>();
        MakeButton("CloseHelpButton", help.transform, help.OnCloseClick);
    }

    /// <summary>
    /// The GameManager built here keeps itself across later loads. Its music source gets one fixed
    /// clip, while the sound source receives a clip on each PlaySound call.
    /// </summary>
    public static void Splash()
    {
        Node("Splash", null).AddComponent<SplashController>();
        var manager = Node("GameManager", null).AddComponent<GameManager>();
        manager.musicSource = manager.gameObject.AddComponent<AudioSource>();
        manager.musicSource.clip = (AudioClip)Resources.Load("Sounds/music");
        manager.soundSource = manager.gameObject.AddComponent<AudioSource>();
    }

    public static void Home()
    {
        var canvas = Node("Canvas", null, 0, 0, 540, 960).transform;
        var home = canvas.gameObject.AddComponent<HomeController>();
        MakeButton("PlayButton", canvas, home.StartGame);
        MakeButton("HelpButton", canvas, home.OpenHelp);
        MakeButton("ShopButton", canvas, home.OpenShop);
        MakeHelp(canvas);

        var shop = Node("ShopPanel", canvas).AddComponent<Panel>();
        MakeButton("CloseShopButton", shop.transform, shop.Close);
        // The template for one skin row, 540 by 120, with UnLock, Skin and Name children; the Name
        // text is handed to PlayerSkinItem as its NameText.
        var item = Node("SkinItem", Prefabs(), 0, 0, 540, 120);
        Node("UnLock", item.transform);
        var skin = Node("Skin", item.transform);
        skin.AddComponent<Animator>();
        skin.AddComponent<SpriteRenderer>();
        var itemName = Node("Name", item.transform);
        itemName.AddComponent<Text>();
        item.AddComponent<PlayerSkinItem>().NameText = itemName.AddComponent<LocalizedText>();
        var list = Node("SkinList", shop.transform).AddComponent<ScrollList>();
        list.itemPrefab = item.AddComponent<ScrollListItem>();
        // ScrollList makes one row per skin in its Start, so with the three skins in GameManager
        // there are three rows.
        list.count = GameManager.instance.playerSkins.Length;
    }

    public static void Game()
    {
        var canvas = Node("Canvas", null, 0, 0, 540, 960).transform;
        var game = canvas.gameObject.AddComponent<GameController>();
        var prefabs = Prefabs();

        // Streets: two maps of two blocks each, and the transition street; they scroll with their parent.
        game.streetParent = Node("Streets", canvas).transform;
        game.streetParent.gameObject.AddComponent<Move>().moveSpeed = -200;
        // Each Strees is given 2, and the loop below fills its Array at slots 0 and 1 with blocks
        // that are 600 high.
        game.streetPrefabs = new[] { new GameController.Strees(2), new GameController.Strees(2) };
        for (int map = 0; map < 2; map++)
            for (int block = 0; block < 2; block++)
                game.streetPrefabs[map].Array[block] = MakeStreet("Map" + map + "Block" + block, prefabs, 600);
        game.excessiveStreet = MakeStreet("Transition", prefabs, 300);

        // Couples come down from the top and reach the runner in about three seconds.
        game.loversParent = Node("Lovers", canvas).transform;
        var couple = Node("Couple", prefabs, 0, 0, 200, 100);
        couple.AddComponent<Move>().moveSpeed = -300;
        game.loversPrefab = couple.AddComponent<Lovers>();
        // The boy and girl sit 70 units to either side of the couple's origin, with mirrored move
        // targets at x -600 and 600.
        game.loversPrefab.boy = MakeHuman("Boy", game.loversPrefab, -70, new Vector3(-600, 300));
        game.loversPrefab.girl = MakeHuman("Girl", game.loversPrefab, 70, new Vector3(600, 300));
        game.firstLoversPositionY = 480;
        game.loversDistance = 300;
        game.loversMinDistance = 150;
        game.distanceDecline = 2;
        game.loversMinX = -150;
        game.loversMaxX = 150;
        game.loversMoveXAcceleration = 0.05f;
        game.loversMoveXMinSpeed = 0.5f;
        game.loversMoveXMaxSpeed = 2;

        // Coin rows: five coins across.
        var spawns = Node("CoinSpawns", canvas).AddComponent<CoinSpawns>();
        var row = Node("CoinRow", prefabs, 0, 0, 540, 40);
        row.AddComponent<Move>().moveSpeed = -300;
        spawns.coinsPrefab = row.AddComponent<Coins>();
        // i runs from -2 to 2, which places five coins at x -200, -100, 0, 100 and 200 across the
        // 540-wide row.
        for (int i = -2; i <= 2; i++)
        {
            var coin = Node("Coin", row.transform, i * 100, 0, 40, 40);
            coin.AddComponent<SpriteRenderer>();
            coin.AddComponent<Collider2D>();
        }

        // The runner.
        var runner = Node("Player", canvas, 0, -300, 60, 60);
        var player = game.player = runner.AddComponent<PlayerController>();
        runner.AddComponent<Collider2D>();
        player.audioSource = runner.AddComponent<AudioSource>();
        game.Body = Node("Body", runner.transform);
        game.Body.AddComponent<Animator>();
        Node("Fog", runner.transform).AddComponent<ParticleSystem>();
        player.reviveImage = Node("ReviveImage", runner.transform);
        player.reviveImage.SetActive(false);
        var effect = Node("CoinEffect", runner.transform);
        // The image starts fully transparent, so nothing shows until the fade plays; TweenFade
        // then takes the alpha from 1 to 0 over 0.5 seconds.
        effect.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        player.ImageCoinEffect = effect.AddComponent<TweenFade>();
        player.ImageCoinEffect.duration = 0.5f;
        // onComplete passes a GameObject, and the lambda drops it before calling ResetCoinEffect.
        player.ImageCoinEffect.onComplete.AddListener(g => player.ResetCoinEffect());

        // The death lines shake while reviving.
        game.reviveLines = Node("ReviveLines", canvas);
        game.reviveLines.SetActive(false);
        game.shake = game.reviveLines.AddComponent<TweenMove>();
        game.shake.from = new Vector3(-5, 0);
        game.shake.to = new Vector3(5, 0);
        game.shake.duration = 0.1f;
        // With pingPong set, TweenMove swings the lines from x -5 to 5 and back every 0.2 seconds
        // and never fires onComplete.
        game.shake.pingPong = true;
        Node("Line", game.reviveLines.transform, 0, -360, 540, 4).AddComponent<Shake>().shakePosition = new Vector3(0, 10);

        game.topMenu = Node("TopMenu", canvas);
        game.pauseBtn = MakeButton("PauseButton", game.topMenu.transform, () => game.Pause(true)).gameObject;
        var coinText = Node("CoinText", game.topMenu.transform);
        coinText.AddComponent<Text>();
        coinText.AddComponent<IntText>();
        coinText.AddComponent<PlayerCoin>();
        Node("Particle_coin", game.topMenu.transform).AddComponent<ParticleSystem>();

        MakeHelp(canvas);
        var pause = Node("PausePanel", canvas).AddComponent<Panel>();
        // Listeners run in the order they were added, so Continue resumes the game first and the
        // pause panel closes after it.
        MakeButton("ContinueButton", pause.transform, game.Continue).onClick.AddListener(pause.Close);
        var revive = Node("RevivePanel", canvas).AddComponent<RevivePanel>();
        revive.time = Node("Time", revive.transform).AddComponent<ReviveTime>();
        revive.time.text = revive.time.gameObject.AddComponent<Text>();
        // The revive countdown starts at 5, and when it ends, finishEvent ends the game through
        // the revive panel.
        revive.time.time = 5;
        revive.time.finishEvent = new UnityEvent();
        revive.time.finishEvent.AddListener(revive.GameOver);
        MakeButton("AdButton", revive.transform, revive.OnAdClick);
    }

    static Street MakeStreet(string name, Transform prefabs, float nativeHeight)
    {
        var street = Node(name, prefabs, 0, 0, 540).AddComponent<Street>();
        street.nativeWidth = 540;
        street.nativeHeight = nativeHeight;
        return street;
    }

    static LoverHuman MakeHuman(string name, Lovers lovers, float x, Vector3 movePosition)
    {
        var node = Node(name, lovers.transform, x, 0, 60, 100);
        var body = Node("Body", node.transform);
        body.AddComponent<Animator>();
        body.AddComponent<Body>();
        var human = node.AddComponent<LoverHuman>();
        human.movePosition = movePosition;
        human.onComplete = new TweenEvents.OnCompleteEvent();
        // onComplete carries a GameObject, so the void OnMoveComplete is added through
        // UnityEventTools. It points at the template's Lovers, and Instantiate repoints it to each
        // copy's own Lovers.
        UnityEventTools.AddVoidPersistentListener(human.onComplete, lovers.OnMoveComplete);
        return human;
    }
}
