/*
 * Register maps each scene name to a builder that Engine.Load runs after it has dropped the old
 * objects. Title and Control are each a single object with a scene-change script, while GameScene
 * wires up the whole level. Every object comes from Make, and the GameObject constructor appends
 * it to Engine.objects. Build order is therefore also the order in which behaviours are stepped
 * and collider pairs are tested. Circle gives an object its circular collider, and Off deactivates
 * it so it stays hidden until a script turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The builders of the three scenes the scripts load by name. Sprites and clips are named blank
/// placeholders. The house is three rooms in a row, centred at x = 0, 10 and 20; the toys, the
/// knock spot and the furniture stand above it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Lambdas build fresh objects on each load, so reloading a scene never reuses the ones
        // that were dropped.
        Engine.scenes["Title"] = () => Make("Title", 0f, 0f).AddComponent<ChangeScene>();
        Engine.scenes["Control"] = () => Make("Control", 0f, 0f).AddComponent<ChangeScene1>();
        Engine.scenes["GameScene"] = GameScene;
    }

    static void GameScene()
    {
        GameObject manager = Make("GameManager", 0f, 0f);
        manager.AddComponent<AudioSource>();
        GameManager gm = manager.AddComponent<GameManager>();
        // The meter starts half full, and every reload of GameScene starts it at 0.5 again.
        gm.fillAmount = 0.5f;
        gm.gameScene = "GameScene";
        gm.Quit = KeyCode.Escape;
        gm.loseSound = new AudioClip { name = "Lose" };
        // Both screens are built inactive.
        gm.winScreen = Off(Make("WinScreen", 0f, 0f));
        gm.loseScreen = Off(Make("LoseScreen", 0f, 0f));
        gm.meter = Make("Meter", 0f, 0f).AddComponent<Image>();

        // Five spots a room, in Patrol's order: room i holds spots 5i to 5i + 4.
        float[] spotX = { -3f, 3f, 3f, -3f, 0f };
        // For spot 7, 7 / 5 = 1 and 7 % 5 = 2, so it sits at x = 10 + 3 = 13, y = 3.
        float[] spotY = { -3f, -3f, 3f, 3f, 3f };
        Transform[] spots = new Transform[15];
        for (int i = 0; i < spots.Length; i++)
        {
            // Integer division i / 5 picks the room's centre (0, 10 or 20), and i % 5 picks the
            // corner or edge offset.
            spots[i] = Make("Spot" + i, i / 5 * 10f + spotX[i % 5], spotY[i % 5]).transform;
        }
        Transform[] areas = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            areas[i] = Make("Area" + i, i * 10f, 0f).transform;
            // Rooms are 10 apart and each trigger has radius 4.4, so neighbouring room circles
            // (8.8 across) never overlap.
            GameObject room = Circle(Make("Room" + i, i * 10f, 0f), 4.4f, true);
            Rooms rooms = room.AddComponent<Rooms>();
            // Clone gives each room a distinct array object holding the same fifteen spot
            // transforms.
            rooms.destinations = (Transform[])spots.Clone();
            rooms.roomCenter = room.transform;
        }
        // Door 0 leads into area 1, door 1 into area 2 and door 2 back into area 1.
        Transform[] doors = { Make("Door0", 5f, 0f).transform, Make("Door1", 15f, -1f).transform, Make("Door2", 15f, 1f).transform };
        // Kid9 starts in room 0 at x = 0 on layer 9, and Kid10 starts in room 1 at x = 10 on layer
        // 10.
        Kid("Kid9", 9, 0, gm, spots, doors, areas);
        Kid("Kid10", 10, 1, gm, spots, doors, areas);

        // The ghost's collider is solid, so touching a solid kid sends collision messages, while
        // touching any trigger circle sends trigger messages. At (5, 14) it overlaps none of the
        // scene's colliders.
        GameObject ghost = Circle(Make("Ghost", 5f, 14f), 0.5f, false);
        // Program's move command finds the ghost by this tag.
        ghost.tag = "Player";
        // Knocking and FinalScream share this one AudioSource.
        AudioSource ghostAudio = ghost.AddComponent<AudioSource>();
        Sprite ghostSprite = new Sprite { name = "Ghost" };
        ghost.AddComponent<SpriteRenderer>().sprite = ghostSprite;
        PosessPower posess = ghost.AddComponent<PosessPower>();
        posess.GhostSprite = ghostSprite;
        posess.DollSprite = new Sprite { name = "Doll" };
        posess.BearSprite = new Sprite { name = "Bear" };
        posess.poof = new AudioClip { name = "Poof" };
        posess.DollTime = 5f;
        // Children are placed relative to the ghost, so offset 0 keeps them centred on it wherever
        // it moves.
        posess.outline = Make("Outline", 0f, 0f, ghost.transform);
        // At radius 16 this circle, once active, reaches both kids from anywhere around the toys.
        posess.DollRadius = Off(Circle(Make("DollRadius", 0f, 0f, ghost.transform), 16f, true));
        posess.DollRadius.AddComponent<DollScare>().gm = gm;
        Knocking knocking = ghost.AddComponent<Knocking>();
        knocking.audioSource = ghostAudio;
        knocking.knockSound = new AudioClip { name = "Knock" };
        knocking.knockRadius = Off(Circle(Make("KnockRadius", 0f, 0f, ghost.transform), 16f, true));
        knocking.knockRadius.AddComponent<KnockSound>().gm = gm;
        // The scream range stays active: any kid whose centre is within 2 + 0.4 = 2.4 of the ghost
        // overlaps it.
        FinalScream scream = Circle(Make("ScreamRange", 0f, 0f, ghost.transform), 2f, true).AddComponent<FinalScream>();
        scream.gm = gm;
        scream.audioSource = ghostAudio;
        scream.screamSound = new AudioClip { name = "Scream" };
        scream.kidScream = new AudioClip { name = "KidScream" };

        Circle(Make("Doll", 2f, 6f), 0.5f, true).tag = "Doll";
        Circle(Make("Bear", 8f, 6f), 0.5f, true).tag = "Bear";
        // TriggerKnock's player is the ghost.
        Circle(Make("KnockSpot", 5f, 6f), 1f, true).AddComponent<TriggerKnock>().player = ghost;

        GameObject furniture = Make("Wardrobe", 5f, 11f);
        furniture.AddComponent<AudioSource>();
        furniture.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Standing" };
        Pushover pushover = furniture.AddComponent<Pushover>();
        pushover.Break = new AudioClip { name = "Break" };
        pushover.knockingScript = knocking;
        pushover.knockRadius = knocking.knockRadius;
        pushover.Open = new Sprite { name = "Open" };
        pushover.Closed = new Sprite { name = "Closed" };
        // TriggerPushover is handed the wardrobe as its player.
        Circle(Make("PushoverSpot", 5f, 9f), 1f, true).AddComponent<TriggerPushover>().player = furniture;

        Circle(Make("Lamp", -5f, 8f), 0.5f, true).AddComponent<ObjectTurnOff>();
        // WoodPlank gets no collider.
        Make("WoodPlank", 12f, 8f).AddComponent<WoodPlank>();
    }

    static void Kid(string name, int layer, int room, GameManager gm, Transform[] spots, Transform[] doors, Transform[] areas)
    {
        // Each kid starts at its room's centre with a solid collider of radius 0.4.
        GameObject kid = Circle(Make(name, room * 10f, 0f), 0.4f, false);
        kid.tag = "Enemy";
        kid.layer = layer;
        Patrol patrol = kid.AddComponent<Patrol>();
        patrol.enemyStats = new Patrol.Stats { speed = 2f, waitTime = 1f };
        patrol.destinations = spots;
        patrol.destinationMin = 1;
        patrol.destinationMax = 6;
        patrol.patrolling = true;
        // There is one flag per room, and only the starting room's flag is set.
        patrol.room = new bool[3];
        patrol.room[room] = true;
        ChangeRooms changeRooms = kid.AddComponent<ChangeRooms>();
        changeRooms.doors = doors;
        changeRooms.areas = areas;
        changeRooms.leaveRoom = new bool[3];
        changeRooms.enterRoom = new bool[3];
        Scared scared = kid.AddComponent<Scared>();
        scared.vulnerableTime = 5f;
        // Icons sit one unit above their kid as children and start hidden.
        scared.scaredIcon = Off(Make(name + "ScaredIcon", 0f, 1f, kid.transform));
        Suspicious suspicious = kid.AddComponent<Suspicious>();
        suspicious.gm = gm;
        suspicious.susTime = 3f;
        suspicious.suspiciousIcon = Off(Make(name + "SuspiciousIcon", 0f, 1f, kid.transform));
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        // The parent is set before localPosition, so x and y count from the parent when there is
        // one.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0f);
        return made;
    }

    static GameObject Off(GameObject made)
    {
        made.SetActive(false);
        return made;
    }

    static GameObject Circle(GameObject owner, float radius, bool isTrigger)
    {
        Collider2D circle = owner.AddComponent<Collider2D>();
        circle.radius = radius;
        circle.isTrigger = isTrigger;
        return owner;
    }
}
