/*
 * Tests the stage gimmicks on hand-built objects, or on stage1 where a GameController and car are
 * needed. The gimmicks are trigger animations, animated objects, rigid bodies, effects, swing
 * joints, boosters, slow and hide zones, parking zones, sounds, the follow camera, render queues
 * and GUI helpers. Most tests reset the game, build objects with Game.Make, advance time with
 * Game.Frames and simulated trigger contacts, and end with Game.Do(). Helpers build a four-wheel
 * car, send contacts, load stage1 past its countdown and make objects whose clips are idle plus
 * Go1, Go2 and so on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageObjectTests
{
	/// <summary>
	/// An ObjectBase that only counts entries and exits and keeps the last index passed to
	/// MsgEntered, so tests can see what a trigger forwarded.
	/// </summary>
	public class Probe : ObjectBase
	{
		public int enters, exits, msg;

		public override void TriggerEnter()
		{
			enters++;
		}

		public override void TriggerExit()
		{
			exits++;
		}

		/// <summary>
		/// The zone test expects the zone's animationIndex to arrive here when bSendMessage is on.
		/// </summary>
		void MsgEntered(int index)
		{
			msg = index;
		}
	}

	/// <summary>
	/// Builds a car named DorvotroCar with four child colliders tagged Player and returns those
	/// four. In these tests, zones and trigger animations act once all four are inside.
	/// </summary>
	static Collider[] Wheels()
	{
		GameObject car = Game.Make("DorvotroCar");
		for (int i = 0; i < 4; i++)
		{
			GameObject w = Game.Make("W" + i, typeof(Collider));
			w.tag = "Player";
			w.transform.parent = car.transform;
		}
		return car.GetComponentsInChildren<Collider>();
	}

	/// <summary>
	/// One enter or exit per collider, in order; the same collider passed twice is sent twice.
	/// </summary>
	static void Touch(GameObject trigger, bool enter, params Collider[] others)
	{
		foreach (Collider c in others)
			Engine.Trigger(trigger, c.gameObject, enter);
	}

	// Stage 1 playing, after the countdown.
	static GameObject Stage()
	{
		Player.Setup(Engine.dataPath, "", "1280x800");
		Engine.Load("stage1");
		Game.Do("tap 640 400", "wait 160");
		return GameObject.Find("DorvotroCar");
	}

	static T Anim<T>(int clips) where T : ObjectBase
	{
		// Each clip lasts 0.05 s. Clip 0 is idle and the rest are Go1 to Go(clips - 1); the
		// component under test is added only after the clips exist.
		GameObject o = Game.Make("A", typeof(Animation));
		for (int i = 0; i < clips; i++)
			o.animation.AddClip(new AnimationClip { length = 0.05f }, i == 0 ? "idle" : "Go" + i);
		return o.AddComponent<T>();
	}

	// Entries once the last clip ended, and the clip each plays.
	static void Seq(ObjectBase o, params string[] clips)
	{
		foreach (string clip in clips)
		{
			// Seven frames after each entry is enough for a clip with no delay to be the one
			// playing.
			Game.Frames(3);
			o.TriggerEnter();
			Game.Frames(7);
			Assert.Equal(clip, o.animation.playing);
		}
	}

	[Fact]
	public void TriggerAnimationFiresAtFourOnceAndShowsSecondCamera()
	{
		Game.Reset();
		Collider[] w = Wheels();
		GameObject t = Game.Make("T", typeof(Collider)), cam = Game.Make("Cam", typeof(Camera));
		cam.transform.parent = t.transform;
		cam.camera.enabled = false;
		Probe p = Game.Make("P", typeof(Probe)).GetComponent<Probe>();
		TriggerAnimationObject a = t.AddComponent<TriggerAnimationObject>();
		a.baseObjects = new ObjectBase[] { p };
		a.delay = 0.1f;
		Game.Frames(1);
		// Three wheels inside are not enough to fire.
		Touch(t, true, w[0], w[1], w[2]);
		Assert.Equal(0, p.enters);
		// The fourth wheel is sent twice, yet only one entry is forwarded.
		Touch(t, true, w[3], w[3]);
		Game.Frames(1);
		// Firing also turns on the camera child and draws the balloon.
		Assert.True(p.enters == 1 && cam.camera.enabled && Game.Drawn("Game/button_baloon_001"));
		Touch(t, false, w[0]);
		// The wheel leaving forwards one exit; coming back before any frame passes forwards no
		// second entry.
		Touch(t, true, w[0]);
		Assert.True(p.enters == 1 && p.exits == 1);
		// Once the 0.1 s delay has passed, the camera is off and the balloon is gone.
		Game.Frames(6);
		Assert.False(cam.camera.enabled || Game.Drawn("Game/button_baloon_001"));
		// After all four leave and return, a second entry and exit are forwarded.
		Touch(t, false, w);
		Touch(t, true, w);
		Assert.True(p.enters == 2 && p.exits == 2);
		Game.Do();
	}

	[Fact]
	public void AnimationsPlayClipsInOrderExitClipBridgeAndRestartToIdle()
	{
		Game.Reset();
		ObjectAnimation a = Anim<ObjectAnimation>(3), b = Anim<ObjectAnimation>(3);
		// delays[1] of 0.1 s holds Go1 back: nothing plays at four frames, and Go1 plays by seven.
		a.delays = new float[] { 0, 0.1f };
		a.TriggerEnter();
		Game.Frames(4);
		Assert.Null(a.animation.playing);
		Game.Frames(3);
		Assert.Equal("Go1", a.animation.playing);
		// Entries cycle Go1, Go2, then Go1 again, skipping idle.
		Seq(a, "Go2", "Go1");
		// Restart returns to idle, and the next entry starts from Go1 again.
		a.Restart();
		Assert.Equal("idle", a.animation.playing);
		Seq(a, "Go1");
		b.onlyOnce = true;
		// With onlyOnce, a second entry leaves Go1 as the clip playing; after Restart it plays Go1
		// again.
		Seq(b, "Go1", "Go1");
		b.Restart();
		Seq(b, "Go1");

		ObjectAnimationInTrigger c = Anim<ObjectAnimationInTrigger>(3);
		// The exit plays clip 2 at once, though delays[2] is 1 s, and the next entry goes back to
		// Go1.
		c.exitAnimationIndex = 2;
		c.delays = new float[] { 0, 0, 1 };
		Seq(c, "Go1");
		c.TriggerExit();
		Assert.Equal("Go2", c.animation.playing);
		Seq(c, "Go1");

		ObjectFloor f = Anim<ObjectFloor>(4);
		// With four clips the floor goes Go1, Go2, Go1 here without reaching Go3, and after
		// Restart its next entry plays Go2.
		Seq(f, "Go1", "Go2", "Go1");
		f.Restart();
		Seq(f, "Go2");

		ObjectBridge br = Anim<ObjectBridge>(2);
		br.target = Game.Make("Road", typeof(Collider)).GetComponent<Collider>();
		// Playing its clip disables the target collider; Restart plays idle and enables the
		// collider again.
		Seq(br, "Go1");
		Assert.False(br.target.enabled);
		br.Restart();
		Assert.True(br.animation.playing == "idle" && br.target.enabled);
		Game.Do();
	}

	[Fact]
	public void ObjectBaseDropsRefusedPlayLoopsAndAutoPlays()
	{
		Game.Reset();
		ObjectAnimation o = Anim<ObjectAnimation>(3), l = Anim<ObjectAnimation>(2);
		l.loop = true;
		// o is entered again one frame into Go1. Four frames later it is still on Go1 and stopped,
		// so that entry was dropped, while the looping l keeps playing.
		o.TriggerEnter();
		l.TriggerEnter();
		Game.Frames(1);
		o.TriggerEnter();
		Game.Frames(4);
		Assert.True(o.animation.playing == "Go1" && !o.animation.isPlaying && l.animation.isPlaying);
		// With autoPlay off, Go starts nothing.
		o.Go();
		Game.Frames(1);
		Assert.False(o.animation.isPlaying);
		o.autoPlay = true;
		// With autoPlay on, Go plays, and the entry after it is expected on Go2.
		o.Go();
		Game.Frames(1);
		o.TriggerEnter();
		Game.Frames(1);
		Assert.Equal("Go2", o.animation.playing);
		Game.Do();
	}

	[Fact]
	public void RigidEffectAndSwingbackReturnOnRestart()
	{
		Game.Reset();
		// Loads stage1 so that a GameController with a game time exists.
		Stage();
		GameObject r = Game.Make("R", typeof(Rigidbody), typeof(AudioSource), typeof(Sound), typeof(ObjectRigid));
		GameObject e = Game.Make("E", typeof(ParticleSystem), typeof(ObjectEffect));
		GameObject a = Game.Make("A", typeof(Rigidbody)), s = Game.Make("S", typeof(Rigidbody), typeof(FixedJoint));
		FixedJoint j = s.GetComponent<FixedJoint>();
		j.connectedBody = a.rigidbody;
		j.breakForce = 50;
		ObjectSwingback w = s.AddComponent<ObjectSwingback>();
		w.gravityOn = false;
		// The current game time plus 20, divided by 100. The test expects the swing's gravity
		// still off after five frames and on after sixteen.
		w.gravityTime = (Game.Get<GameController>("GameController").GetGameTime() + 20) / 100f;
		r.transform.position = s.transform.position = new Vector3(0, 5, 0);
		e.GetComponent<ObjectEffect>().delay = 0.1f;
		Game.Frames(5);
		// Before any entry the rigid body has no gravity and the effect waits, paused.
		Assert.False(r.rigidbody.useGravity || s.rigidbody.useGravity || e.particleSystem.isPlaying);
		Assert.True(e.particleSystem.isPaused);
		r.GetComponent<ObjectRigid>().TriggerEnter();
		e.GetComponent<ObjectEffect>().TriggerEnter();
		Game.Frames(1);
		// The entry turns on gravity and sound at once; the effect's 0.1 s delay keeps it paused
		// one frame later.
		Assert.True(r.rigidbody.useGravity && r.audio.isPlaying && e.particleSystem.isPaused);
		Game.Frames(10);
		Assert.True(s.rigidbody.useGravity && e.particleSystem.isPlaying);
		Assert.True(r.transform.position.y < 5 && s.transform.position.y < 5);
		r.transform.rotation = Quaternion.Euler(0, 90, 0);
		// Restart puts back position (0, 5, 0) and yaw 0, and leaves the body kinematic, gravity
		// off and at rest.
		r.GetComponent<ObjectRigid>().Restart();
		Assert.Equal("(0.00, 5.00, 0.00) 0", r.transform.position + " " + r.transform.eulerAngles.y);
		Assert.True(r.rigidbody.isKinematic && !r.rigidbody.useGravity && r.rigidbody.velocity.magnitude == 0);
		// With the joint gone, two Restarts must leave exactly one new joint with the same body
		// and breakForce 50, and the swing back at y 5.
		Object.Destroy(j);
		w.Restart();
		w.Restart();
		FixedJoint k = s.GetComponentsInChildren<FixedJoint>().Single();
		Assert.True(k != j && k.connectedBody == a.rigidbody && k.breakForce == 50 && s.transform.position.y == 5);
		Game.Do();
	}

	[Fact]
	public void BoosterZoneSlowHideAndRelay()
	{
		Game.Reset();
		GameObject car = Stage(), booster = GameObject.Find("Booster"), zone = GameObject.Find("ParkingZone");
		Collider[] w = car.GetComponentsInChildren<Collider>();
		// Taking the booster shows count 1 and hides its renderer and collider.
		Engine.Trigger(booster, car, true);
		Game.Frames(1);
		Assert.True(Game.Drawn("PlayBoosterNum1") && !booster.renderer.enabled && !booster.GetComponent<Collider>().enabled);
		// Restart shows the booster again, and a second take makes the count 2, so the count
		// survives Restart.
		booster.GetComponent<ObjectBooster>().Restart();
		Assert.True(booster.renderer.enabled);
		Engine.Trigger(booster, car, true);
		Game.Frames(1);
		Assert.True(Game.Drawn("PlayBoosterNum2"));

		GameObject slow = Game.Make("Slow", typeof(Collider), typeof(TriggerSlow));
		// Drag is 2 inside the slow zone and 1 after leaving it.
		Engine.Trigger(slow, car, true);
		Assert.Equal(2, car.rigidbody.drag);
		Engine.Trigger(slow, car, false);
		Assert.Equal(1, car.rigidbody.drag);

		GameObject hide = Game.Make("Hide", typeof(TriggerHide)), part = Game.Make("Part", typeof(Collider), typeof(CollisionTrigger));
		GameObject wall = Game.Make("Wall", typeof(Renderer));
		part.transform.parent = hide.transform;
		hide.GetComponent<TriggerHide>().objects = new[] { wall };
		// The wheel touches the child CollisionTrigger, and the parent TriggerHide hides the wall,
		// then shows it again on exit.
		Touch(part, true, w[0]);
		Assert.False(wall.renderer.enabled);
		Touch(part, false, w[0]);
		Assert.True(wall.renderer.enabled);

		ParkingZoneTrigger z = zone.GetComponent<ParkingZoneTrigger>();
		// Contacts while the zone is disabled do not park. After enabling, three wheels leave the
		// award at 0 and the fourth saves award 3.
		z.Enable(false);
		Touch(zone, true, w);
		z.Enable(true);
		Touch(zone, true, w[0], w[1], w[2]);
		Assert.Equal(0, PlayerPrefs.GetInt("Stage.Award1"));
		Touch(zone, true, w[3]);
		Assert.Equal(3, PlayerPrefs.GetInt("Stage.Award1"));
		Game.Do();
	}

	[Fact]
	public void ZoneCountsOnlyPlayerCollidersAndSendsMessageAtFour()
	{
		Game.Reset();
		Game.Make("GameController", typeof(GameController));
		Collider[] w = Wheels();
		GameObject zone = Game.Make("Zone", typeof(Collider), typeof(ParkingZoneTrigger), typeof(Probe));
		ParkingZoneTrigger z = zone.GetComponent<ParkingZoneTrigger>();
		z.bSendMessage = true;
		z.animationIndex = 7;
		// The untagged rock is not counted, so three wheels plus the rock do not make four.
		Touch(zone, true, w[0], w[1], w[2], Game.Make("Rock", typeof(Collider)).GetComponent<Collider>());
		Assert.False(z.IsEnter());
		Touch(zone, true, w[3]);
		// The fourth wheel marks the zone entered and sends animationIndex 7 to the Probe on the
		// same object.
		Assert.True(z.IsEnter() && zone.GetComponent<Probe>().msg == 7);
		// One wheel leaving clears the entered state.
		Touch(zone, false, w[3]);
		Assert.False(z.IsEnter());
		Game.Do();
	}

	[Fact]
	public void SoundsPlayOnceStopReplayAndFollowMusicOption()
	{
		// Option.BGM starts at 2; near the end the test sets it to 0 to compare.
		Game.Reset("Option.BGM=2");
		SoundEnvironment s = Game.Make("S", typeof(AudioSource), typeof(SoundEnvironment)).GetComponent<SoundEnvironment>();
		s.Play(true, 0.5f);
		s.audio.time = 1;
		// A second Play while playing neither restarts the clip (time stays 1) nor changes the 0.5
		// volume.
		s.Play(true);
		Assert.True(s.audio.isPlaying && s.audio.time == 1 && s.audio.volume == 0.5f);
		s.Play(false);
		Assert.False(s.audio.isPlaying);

		SoundBGM b = Game.Make("B", typeof(AudioSource), typeof(SoundBGM)).GetComponent<SoundBGM>();
		b.Enable(true);
		Assert.True(b.audio.isPlaying && !b.audio.mute);
		// Enable(false) both stops and mutes.
		b.Enable(false);
		Assert.True(!b.audio.isPlaying && b.audio.mute);

		GameObject rock = Game.Make("Rock", typeof(Collider)), e = Game.Make("E", typeof(Collider), typeof(AudioSource), typeof(SoundEnvirenment2));
		// Even the untagged rock starts it. A repeated entry keeps the clip and its 0.3 volume,
		// and the exit stops it.
		Engine.Trigger(e, rock, true);
		e.audio.volume = 0.3f;
		Engine.Trigger(e, rock, true);
		Assert.True(e.audio.isPlaying && e.audio.volume == 0.3f);
		Engine.Trigger(e, rock, false);
		Assert.False(e.audio.isPlaying);

		SoundEnvirenment2 r = Game.Make("R", typeof(AudioSource), typeof(SoundEnvirenment2)).GetComponent<SoundEnvirenment2>();
		// With both random bounds at 0.11 s, the sound starts between the sixth and seventh frame.
		// After Play(false) it starts again on the sixth frame.
		r.minRandTime = r.maxRandTime = 0.11f;
		Game.Frames(6);
		Assert.False(r.audio.isPlaying);
		Game.Frames(1);
		Assert.True(r.audio.isPlaying);
		r.Play(false);
		Game.Frames(5);
		Assert.False(r.audio.isPlaying);
		Game.Frames(1);
		// e, stopped by its exit, has not restarted by then.
		Assert.True(r.audio.isPlaying && !e.audio.isPlaying);

		SoundController c = Game.Make("C", typeof(SoundController)).GetComponent<SoundController>();
		Game.Frames(1);
		// At Option.BGM 2 a new controller stays silent; a repeated PlayBGM(true) does not restart
		// it.
		Assert.False(c.audio.isPlaying);
		c.PlayBGM(true);
		c.audio.time = 1;
		c.PlayBGM(true);
		Assert.True(c.audio.isPlaying && c.audio.time == 1);
		c.PlayBGM(false);
		Assert.False(c.audio.isPlaying);
		// At 0, a new controller starts its music on its first frame.
		PlayerPrefs.SetInt("Option.BGM", 0);
		GameObject on = Game.Make("On", typeof(SoundController));
		Game.Frames(1);
		Assert.True(on.audio.isPlaying);
		Game.Do();
	}

	[Fact]
	public void CameraFollowsOrbitsEasesBackAndDrivesFromTargetCar()
	{
		Game.Reset();
		GameController gc = Game.Make("GameController", typeof(GameController)).GetComponent<GameController>();
		GameObject car = Game.Make("Car"), cam = Game.Make("Cam", typeof(SmoothFollow));
		SmoothFollow f = cam.GetComponent<SmoothFollow>();
		f.target = car.transform;
		car.transform.position = new Vector3(5, 0, 0);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Game.Frames(1);
		// With the car at x 5 facing +x, the camera is 20 units away (8.45 back and 18.13 up),
		// about 65 degrees above it.
		Assert.Equal("(-3.45, 18.13, 0.00)", cam.transform.position.ToString());
		f.DragStart(new Vector2(0, 0));
		f.Drag(new Vector2(0, 1000));
		Game.Frames(1);
		// Dragging up lifts the camera to about 80 degrees, since 19.70 / 20 is sin 80.
		Assert.Equal(19.70, cam.transform.position.y, 2);
		f.Drag(new Vector2(450, -1000));
		Game.Frames(1);
		// The offset from the car is now (0, 6.84, 18.79): still 20 away, about 20 degrees up and
		// swung 90 degrees round to +z.
		Assert.Equal("(5.00, 6.84, 18.79)", cam.transform.position.ToString());
		f.DragEnd();
		Game.Frames(1);
		// After DragEnd the camera eases back, 7.72 high one frame later and at the starting pose
		// within 200 frames.
		Assert.Equal(7.72, cam.transform.position.y, 2);
		Game.Frames(200);
		Assert.Equal("(-3.45, 18.13, 0.00)", cam.transform.position.ToString());

		gc.driverMode = true;
		Game.Make("targetCar").transform.position = new Vector3(0, 1, 0);
		GameObject d = Game.Make("Driver", typeof(SmoothFollow));
		// In driver mode, a SmoothFollow with no target ends up at offset (0, 1.22, -2.18) from
		// targetCar, pitched 355.3.
		Game.Frames(1);
		Assert.Equal("(0.00, 2.22, -2.18) 355.3", d.transform.position + " " + d.transform.eulerAngles.x.ToString("F1"));

		GameObject q = Game.Make("Q", typeof(Renderer), typeof(RenderQueueController)), g = Game.Make("G", typeof(RenderQueueController));
		GameObject kid = Game.Make("K", typeof(Renderer)), t = Game.Make("T", typeof(Renderer)), n = Game.Make("N", typeof(Renderer), typeof(RenderQueueController));
		kid.transform.parent = g.transform;
		q.GetComponent<RenderQueueController>().order = 3100;
		g.GetComponent<RenderQueueController>().order = 3200;
		t.renderer.material.renderQueue = 3000;
		n.GetComponent<RenderQueueController>().target = t;
		n.GetComponent<RenderQueueController>().order = 1;
		// q sets its own renderer to 3100. g has no renderer and sets its child to 3200. n takes
		// its target's 3000 plus its order 1, giving 3001.
		Game.Frames(1);
		Assert.Equal("3100 3200 3001", q.renderer.material.renderQueue + " " + kid.renderer.material.renderQueue + " " + n.renderer.material.renderQueue);
		Game.Do();
	}

	[Fact]
	public void LayoutSpritesAndThemeData()
	{
		Game.Reset();
		// Index i picks column i / 3 and row i % 3. In the parent: x 110 = 100 + 10, 290 = 100 +
		// (400 - 40) / 2 + 10, 450 = 100 + 400 - 40 - 10; y 70 = 50 + 20, 155 = 50 + 85 + 20, 200
		// = 50 + 200 - 30 - 20.
		for (int i = 0; i < 9; i++)
			Assert.Equal(new Rect(new[] { 110, 290, 450 }[i / 3], new[] { 70, 155, 200 }[i % 3], 40, 30).ToString(),
				DFGUI.InParent((DFGUI.LayOut)i, new Rect(10, 20, 40, 30), new Rect(100, 50, 400, 200)).ToString());
		// A 1280x800 screen over 640x200 gives ratios (2, 4); Vertical takes 4 and Horizontal
		// takes 2.
		DFGUI.Init(new Vector2(640, 200), DFGUI.FixedType.Vertical);
		Assert.Equal("(2.0, 4.0) 4", DFGUI.ratioScreen + " " + DFGUI.scale.x);
		DFGUI.Init(new Vector2(640, 200), DFGUI.FixedType.Horizontal);
		Assert.True(DFGUI.scale.y == 2 && DFGUI.ratio == 2 && DFGUI.mat.m00 == 2);
		DFGUI.scale = new Vector3(2, 4, 1);
		// ToReal multiplies x and width by scale.x, and y and height by scale.y; ToAbsolute
		// divides them back.
		Assert.Equal("(x:2.00, y:8.00, width:6.00, height:16.00)", DFGUI.ToReal(new Rect(1, 2, 3, 4)).ToString());
		Assert.Equal("(x:1.00, y:2.00, width:3.00, height:4.00)", DFGUI.ToAbsolute(new Rect(2, 8, 6, 16)).ToString());

		Event.current = new Event { type = EventType.Repaint };
		Sprite s = new Sprite("F{0:00}", 10, new Rect(0, 0, 8, 8));
		// The hidden Update and Draw draw nothing. The expected frames are F04 after 0.73 s shown,
		// then F02 once the sprite is hidden, shown again and advanced 0.1 s.
		s.Update(0.1f);
		s.Draw();
		s.Show(true);
		s.Update(0.73f);
		s.Draw();
		s.Show(false);
		s.Show(true);
		s.Update(0.1f);
		s.Draw(new Rect(1, 1, 8, 8));
		SpriteButton b = new SpriteButton("B{0}", 3, new Rect(5, 5, 8, 8), 10);
		b.Show(true);
		b.Update(0.25f);
		b.Draw();
		Assert.Equal(new[] { "F04 (x:0.00, y:0.00, width:8.00, height:8.00)", "F02 (x:1.00, y:1.00, width:8.00, height:8.00)",
			"B2 (x:5.00, y:5.00, width:8.00, height:8.00)" }, Engine.drawn);
		// Drawing the button also logs its rect.
		Assert.Contains("rect = (x:5.00, y:5.00, width:8.00, height:8.00)", Engine.log);

		Texture[] t = new Texture[3];
		// Two of the three slots are filled with prefix T; the third stays empty.
		RP3D.LoadTextures(t, 2, "T");
		Assert.Equal("T0 T1 ", string.Join(" ", t.Select(x => x ? x.name : "")));
		// The format overload fills all three slots, starting at img00.
		RP3D.LoadTextures(t, "img{0:00}", 3);
		Assert.Equal("img00 img01 img02", string.Join(" ", t.Select(x => x.name)));
		// Indices outside the theme list give null; index 1 has an address.
		Assert.True(RP3D.GetThemeUtubeURL(2) == null && RP3D.GetThemeUtubeURL(-1) == null);
		Assert.Equal("https://video.example/watch?v=theme1", RP3D.GetThemeUtubeURL(1));
	}
}
