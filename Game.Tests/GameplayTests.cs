// The gameplay types through the first-commit files that use them: PetModelController (the pet's
// animator control, its animator events, skins and select effect), the hold of an AnimatorControl
// that the game's pause rests on, and the EnemyMove action on an ObstacleMoveComponent path.
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class GameplayTests : EngineTest
{
    /// <summary>
    /// Creates a named object and parents it under the given object; the pet fixture builds its
    /// whole hierarchy with it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Builds a pet hierarchy: an Animator on a "model" child, two skin children under it told
    /// apart by their Weapon1 and Weapon2 tags, and a "select" child with a particle system and an
    /// Animation holding a clip named "select". The controller's init runs before it is handed
    /// back, so each test starts from the state init leaves.
    /// </summary>
    static PetModelController Pet(out Animator animator, out GameObject[] skins, out GameObject select)
    {
        GameObject pet = new GameObject("pet");
        GameObject model = Child(pet, "model");
        animator = model.AddComponent<Animator>();
        skins = new[] { Child(model, "skin1"), Child(model, "skin2") };
        skins[0].tag = "Weapon1";
        skins[1].tag = "Weapon2";
        select = Child(pet, "select");
        select.AddComponent<ParticleSystem>();
        select.AddComponent<Animation>().clip = new AnimationClip { name = "select" };
        PetModelController controller = pet.AddComponent<PetModelController>();
        controller.init();
        return controller;
    }

    [Fact]
    public void ThePetModelPlaysWhatThePetAnimatorEventsAsk()
    {
        Animator animator;
        GameObject[] skins;
        GameObject select;
        PetModelController pet = Pet(out animator, out skins, out select);
        // The controller's animator control ends up holding the model child's Animator, and init
        // leaves the select effect hidden.
        Assert.Same(animator, pet.aniControl.animator);
        Assert.False(select.activeSelf);

        // Both events go through the global dispatcher, not straight to the controller, so these
        // asserts also show the controller is subscribed after init; Skill is expected to set
        // IsPreviews and leave IsAttack false.
        GameEventDispatcher.dispatcherEvent(this, new PetAnimatorEvent(PetAnimatorEventType.Run));
        GameEventDispatcher.dispatcherEvent(this, new PetAnimatorEvent(PetAnimatorEventType.Skill));

        Assert.True(animator.GetBool("IsRun"));
        Assert.True(animator.GetBool("IsPreviews"));
        Assert.False(animator.GetBool("IsAttack"));
    }

    [Fact]
    public void ThePetSelectShowsTheSecondSkinThenTheSelectEffectThenTheChosenSkin()
    {
        Animator animator;
        GameObject[] skins;
        GameObject select;
        PetModelController pet = Pet(out animator, out skins, out select);

        // Selecting with 1 shows the second skin and sets selectId to 3 within two frames, while
        // the select effect stays hidden until the animator reaches its states.
        pet.playSelectAni(1);
        StandInEngine.RunFrames(2);
        Assert.Equal((false, true), (skins[0].activeSelf, skins[1].activeSelf));
        Assert.Equal(3, animator.GetInteger("selectId"));
        Assert.False(select.activeSelf);

        // After one frame in Select3, both the particle system and the Animation on the select
        // object are expected to be playing.
        animator.Play("Select3"); // the controller's transition on IsSelect
        StandInEngine.RunFrame();
        Assert.True(select.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(select.GetComponent<Animation>().isPlaying);

        // Returning to Stand swaps the skins back, leaving the first shown and the second hidden.
        animator.Play("Stand");
        StandInEngine.RunFrame();
        Assert.Equal((true, false), (skins[0].activeSelf, skins[1].activeSelf));
    }

    [Fact]
    public void AHitStopAndAGamePauseHoldTheAnimatorAndGiveBackItsSpeed()
    {
        PetAnimatorControl control = new GameObject("pet").AddComponent<PetAnimatorControl>();
        Animator animator = control.gameObject.AddComponent<Animator>();
        control.Init(null);
        control.Play("Stand");
        // The speed is set to 1.5 after Play, so the resume check sees a speed other than the
        // default of 1.
        animator.speed = 1.5f;
        StandInEngine.RunFrames(10);
        float played = control.GetCurrentStateTime();

        // The order matters: the freeze is released while the game pause still holds, and the
        // state time must not move over the next 10 frames, so the game pause alone keeps the
        // animator stopped.
        control.FreezePauseAnimator();
        control.GamePauseAnimator();
        control.FreezeResumeAnimator();
        StandInEngine.RunFrames(10);
        Assert.Equal(played, control.GetCurrentStateTime(), 4);

        control.GameResumeAnimator();
        Assert.Equal(1.5f, animator.speed);
        StandInEngine.RunFrames(10);
        // Ten frames at 0.02 s each, at speed 1.5, add 0.3 s of state time, checked to four
        // decimals.
        Assert.Equal(played + 0.3f, control.GetCurrentStateTime(), 4);
    }

    /// <summary>
    /// Builds an enemy at (0,0,10) whose FSM has a "move" state running EnemyMove on the given path
    /// and goes to "stand" on the finish event. The path's points are offsets from the enemy's
    /// start; speed 10 sets the pace of the straight moves and the 1 s time sets the duration of
    /// the curve.
    /// </summary>
    static PlayMakerFSM Mover(ObstacleMoveType type, Vector3[] points)
    {
        ObstacleMoveComponent path = new GameObject("placement").AddComponent<ObstacleMoveComponent>();
        path.moveType = type;
        path.points = points;
        path.speed = 10f;
        path.time = 1f;
        GameObject enemy = new GameObject("enemy");
        enemy.transform.position = new Vector3(0, 0, 10);
        PlayMakerFSM fsm = enemy.AddComponent<PlayMakerFSM>();
        // A default FsmOwnerDefault makes the action move the FSM's own object, which is the
        // enemy.
        fsm.Fsm.AddState("move", new EnemyMove { gameObject = new FsmOwnerDefault(), movePath = path,
            moveChangeEvent = new FsmEvent("change"), moveFinishEvent = new FsmEvent("finish") });
        fsm.Fsm.AddState("stand");
        fsm.Fsm.AddTransition("move", "finish", "stand");
        return fsm;
    }

    [Fact]
    public void TheEnemyMoveActionTakesTheEnemyFromPointToPointAtItsSpeed()
    {
        PlayMakerFSM fsm = Mover(ObstacleMoveType.直线移动, new[] { Vector3.zero, new Vector3(0, 0, 2), new Vector3(0, 1, 2) });

        // The first leg is 2 units long, so at speed 10 it takes 0.2 s, or 10 frames; the enemy is
        // at (0,0,12), and the change event is expected while the state is still "move".
        StandInEngine.RunFrames(10);
        Assert.True(fsm.transform.position == new Vector3(0, 0, 12));
        Assert.Equal(("move", "change"), (fsm.Fsm.ActiveStateName, fsm.Fsm.LastEventName));

        // The second leg is 1 unit, so it takes 0.1 s, or 5 frames, and ends at (0,1,12); the
        // finish event then takes the FSM to "stand".
        StandInEngine.RunFrames(5);
        Assert.True(fsm.transform.position == new Vector3(0, 1, 12));
        Assert.Equal("stand", fsm.Fsm.ActiveStateName);
    }

    [Fact]
    public void TheEnemyMoveActionTakesTheEnemyAlongItsCurveInItsTime()
    {
        PlayMakerFSM fsm = Mover(ObstacleMoveType.曲线移动, new[] { Vector3.zero, new Vector3(0, 2, 2), new Vector3(0, 0, 4) });

        StandInEngine.RunFrames(30); // 0.6 s of the 1 s curve: past the middle point's turn
        // The expected point is the quadratic Bézier with the middle point as its control: at t =
        // 0.6 it is 2·0.6·0.4·(0,2,2) + 0.36·(0,0,4) = (0,0.96,2.4), plus the start (0,0,10).
        // Vector3 == allows a small tolerance, so float rounding does not fail the check.
        Assert.True(fsm.transform.position == new Vector3(0, 0.96f, 12.4f));
        Assert.Equal(("move", "change"), (fsm.Fsm.ActiveStateName, fsm.Fsm.LastEventName));

        // The 51 frames bring the total to 1.02 s, past the 1 s time, so the enemy rests on the
        // last offset, (0,0,14), and the FSM has finished into "stand".
        StandInEngine.RunFrames(21);
        Assert.True(fsm.transform.position == new Vector3(0, 0, 14));
        Assert.Equal("stand", fsm.Fsm.ActiveStateName);
    }
}
