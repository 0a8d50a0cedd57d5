// Scene 3, the PK fight (loaded by PKGameMainPanel's start): what the fight's scene holds, built as scene 2's
// start builds the level, with GameControl in the PK mode, the opponent (PKAIControl) and the UI camera. Each
// root is built switched off, wired, then switched on, so every Awake sees its inspector values.
using UnityEngine;

public static class PKScene
{
    public const int Index = 3;

    public static void Build()
    {
        GameObject grounds = Program.Root("Grounds");
        Ground anchor = Program.Child(grounds, "Ground").AddComponent<Ground>();
        anchor.start = Program.Child(anchor.gameObject, "start").transform;
        anchor.end = Program.Child(anchor.gameObject, "end").transform;

        GameObject managers = Program.Root("Managers");
        GroundManager ground = Program.Child(managers, "GroundManager").AddComponent<GroundManager>();
        // The arena: level 0's road (MapRandom/Level0), with no obstacles.
        Program.Child(ground.gameObject, "Level0").AddComponent<MapRandom>();
        SpawnManager spawn = Program.Child(managers, "SpawnManager").AddComponent<SpawnManager>();
        AssetManager assets = Program.Child(managers, "AssetManager").AddComponent<AssetManager>();
        Program.Child(managers, "EnemyManager").AddComponent<EnemyManager>();
        Program.AddSkillEnemyData(Program.Child(managers, "SkillManage").AddComponent<SkillManage>().gameObject);
        Program.Child(managers, "PlayerEffect").AddComponent<PlayerEffect>();
        Program.AnimationSpeedCurves(managers);
        Program.UIShake();

        // The clocks of the attack effects (Chronos).
        Program.Child(managers, "Timekeeper").AddComponent<Chronos.Timekeeper>();

        GameObject control = Program.Root("GameControl");
        GameControl game = control.AddComponent<GameControl>();
        game.isPKMode = true;
        game.tutorialManager = control.AddComponent<TutorialManager>();
        // As shipped: a new player's first PK fight runs its tutorial (TutorialManager.IsTutorial, saved IsPKTutorial).
        game.tutorialManager.isSkip = false;
        control.AddComponent<LevelModelManager>().successTarget = Program.Child(control, "successTarget").transform;
        game.groundManger = ground;
        game.spawnManager = spawn;
        game.assetManager = assets;

        GameObject player = Program.Root("Player");
        // On the Player layer, where the opponent's skill effects look for it (SkillCollider).
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<PlayerAction>().attackGroupId = new[] { 0 };
        PlayerControl playerControl = player.AddComponent<PlayerControl>();
        ShipsControl ships = player.AddComponent<ShipsControl>();
        ships.healthy = player.AddComponent<Healthy>();
        ships.PlayerContainer = Program.Child(player, "PlayerContainer");
        ships.PetContainer = Program.Child(player, "PetContainer");
        playerControl.shipsContrl = ships;
        playerControl.runSpeed = 8f;
        playerControl.endSkillCamera = Program.Child(player, "endSkillCamera");
        // The PK opening's camera, with its animation.
        playerControl.pkStartCameraObj = Program.Child(player, "PKStartCamera");
        playerControl.pkStartCameraObj.AddComponent<Animation>().clip = new AnimationClip { name = "PKStart" };
        playerControl.pkPetCtrl = Program.Child(player, "PKPet").AddComponent<PetControl>();
        game.playerControl = playerControl;
        game.shipsControl = ships;

        // The opponent: its body (modelCtrl) and its pet's place; its box and rigidbody are what the player's skills touch.
        GameObject ai = Program.Root("PKAI");
        ai.AddComponent<BoxCollider>();
        ai.AddComponent<Rigidbody>();
        ai.AddComponent<PKAIAction>().attackGroupId = new[] { 0 };
        PKAIControl aiControl = ai.AddComponent<PKAIControl>();
        aiControl.runSpeed = 8f;
        aiControl.modelCtrl = Program.Child(ai, "ModelControl").AddComponent<ModelControl>();
        aiControl.PetContainer = Program.Child(ai, "PetContainer");
        aiControl.pkPetCtrl = Program.Child(ai, "PKPet").AddComponent<PetControl>();
        // The fighters meet in the middle of the arena (level 0's road, 0..100, playable from 30 to 70).
        player.transform.position = new Vector3(0, 0, 48);
        ai.transform.position = new Vector3(0, 0, 52);
        // The opponent's view is built facing left (PKAIControl.Init sets turnDir Left; a turn flips scale z).
        ai.transform.localScale = new Vector3(1, 1, -1);

        // The camera looks across the arena (along -x, so the screen's left to right is the arena's z), at a
        // target of its own that the PK keeps between the two fighters.
        CameraFollow follow = Program.CameraBox(Program.Root("CameraTarget").transform);
        GameObject cameraBox = follow.gameObject;
        cameraBox.transform.rotation = Quaternion.Euler(0, -90, 0);
        // The camera on the audience, and the end of the fight's flash: the screen cleared to these colours in turn.
        follow.audienceCamera = Program.Child(cameraBox, "AudienceCamera").AddComponent<Camera>();
        game.PKAudienceCameraTrans = follow.audienceCamera.transform;
        follow.PKEndCameraColor = new[] { Color.white, Color.black };
        follow.PKEndCameraEffectTime = 1f;
        follow.PKEndCameraEffectLoop = 2;

        GameObject audience = Program.Root("Audience");
        PKAudience watcher = audience.AddComponent<PKAudience>();
        watcher.anim = audience.AddComponent<Animator>();
        watcher.RoleID = -1;

        foreach (GameObject root in new[] { grounds, managers, ai, cameraBox, follow.target.gameObject, control, player, audience })
            root.SetActive(true);
        Debug.Log("[host] scene 3: the PK fight's managers, player, opponent and camera set up");
    }
}
