/*
 * Checks the small world scripts one at a time: coins, traffic, waypoints, level start, health,
 * lights, floating, wheels, HUD drawing, glass, pooling, menus and buttons. Each test builds only
 * the objects one script needs with Make and the local Child helper. It then drives frames, time,
 * triggers, collisions and input through Host. The assertions read what the stubs record, such as
 * played clips and sounds, applied forces, drawn textures and counters. Printed captures console
 * output while Host.Echo is on, for scripts whose effect is a printed line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WorldTests : Play
	{
		/// <summary>
		/// Parents first and then sets the world position, so the given position holds whatever the
		/// parent's transform is. A null parent leaves the object at the root.
		/// </summary>
		static GameObject Child(string name, Transform parent, Vector3 position, bool active, params Type[] types)
		{
			GameObject g = Make(name, types);
			g.transform.parent = parent;
			g.transform.position = position;
			g.SetActive(active);
			return g;
		}

		static string Printed(Action act)
		{
			// Redirects Console.Out to a buffer while act runs. The finally block restores it and
			// turns Echo off even if act throws.
			StringWriter log = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(log);
			Host.Echo = true;
			try { act(); }
			finally { Console.SetOut(console); Host.Echo = false; }
			return log.ToString();
		}

		/// <summary>
		/// Active flags of the direct children, in child order.
		/// </summary>
		static bool[] Shown(Transform parent) { return parent.Cast<Transform>().Select(t => t.gameObject.activeSelf).ToArray(); }

		/// <summary>
		/// A 96 x 64 sprite with a centred pivot, named through its texture.
		/// </summary>
		static Sprite MakeSprite(string name) { return UnityEngine.Sprite.Create(new Texture2D(96, 64) { name = name }, new Rect(0, 0, 96, 64), new Vector2(0.5f, 0.5f)); }

		// Coins
		[Fact]
		public void TouchedCoinTicksOncePlaysItsSoundsAndShrinksAway()
		{
			PlayerPrefs.SetInt("sound", 1);
			GameObject holder = Make("CoinHolder", typeof(Animation));
			GameObject coinObject = Child("Coin", holder.transform, Vector3.zero, true, typeof(BoxCollider));
			CoinScript coin = coinObject.AddComponent<CoinScript>();
			int ticks = 0;
			coin.Coin_Tick += q => ticks += q; // as GamePlayScript.Coin_Tick would
			Host.Step();
			Collider bus = Make("Bus", typeof(BoxCollider)).collider;

			Host.Trigger("Enter", coinObject.collider, bus);
			// A second trigger from the same bus adds no further tick.
			Host.Trigger("Enter", coinObject.collider, bus);

			Assert.Equal(1, ticks);
			Assert.Equal(new[] { "CoinCollisionAnimation" }, holder.animation.played);
			// Two sounds are played: CoinGrab, then a play with no clip.
			Assert.Equal(new[] { "CoinGrab", null }, coinObject.audio.played.Select(c => c?.name));
			// The coin stays for 112 frames and hides on the 113th, while its holder stays active.
			Host.Step(112);
			Assert.True(coinObject.activeSelf);
			Host.Step();
			Assert.False(coinObject.activeSelf);
			Assert.True(holder.activeSelf);
		}

		[Fact]
		public void UntouchedCoinHidesWithItsHolderWhenItsTimerRunsOut()
		{
			GameObject holder = Make("CoinHolder");
			CoinScript coin = Child("Coin", holder.transform, Vector3.zero, true).AddComponent<CoinScript>();
			Timer timer = Make("CoinTimer").AddComponent<Timer>();
			// Three-second timer. At 2.8 s the coin is still shown. By 3.2 s it is flagged and
			// hidden along with its holder.
			timer.SetTimeDuration(3);
			Host.Step();
			coin.SetTimer(timer);

			Host.Run(2.8f);
			Assert.True(holder.activeSelf);
			Host.Run(0.4f);
			Assert.True(coin.isDestroyMe);
			Assert.False(coin.gameObject.activeSelf);
			Assert.False(holder.activeSelf);
		}

		// Traffic
		[Fact]
		public void TrafficDrivesOnAClearRoadAndHoldsTheSpawnerWhileBlocked()
		{
			Taffic spawner = Make("Main Camera").AddComponent<Taffic>();
			GameObject car = Make("Car", typeof(BoxCollider), typeof(Movement));
			GameObject bus = Make("Bus", typeof(BoxCollider));
			bus.tag = "Collider";
			bus.transform.position = new Vector3(0, 0, 12);
			// Spawned cars are detected by the names of their clones.
			Func<bool> spawned = () => GameObject.Find("traffic0(Clone)") || GameObject.Find("traffic1(Clone)");

			Host.Step();
			// The first frame spawns traffic2 even though the road is blocked.
			Assert.True(GameObject.Find("traffic2(Clone)"));
			Host.Step(39);
			float stoppedAt = car.transform.position.z;
			Assert.InRange(stoppedAt, 3.0f, 3.25f); // a ray from z + 0.4 reaches the bus at 11.5
			Assert.False(spawner.notinitialze);
			// While blocked the car stays put, no traffic0 or traffic1 spawns, and notinitialze
			// stays false.
			Host.Step(200);
			Assert.Equal(stoppedAt, car.transform.position.z);
			Assert.False(spawned());

			// Once the bus is moved aside, the car has moved 21 units within 210 frames and
			// spawning resumes.
			bus.transform.position = new Vector3(50, 0, 0);
			Host.Step(210);
			Assert.True(spawner.notinitialze);
			Assert.True(spawned());
			Assert.Equal(stoppedAt + 21f, car.transform.position.z, 1);

			// An object tagged destroy five units ahead removes the car within one frame.
			GameObject end = Make("End", typeof(BoxCollider));
			end.tag = "destroy";
			end.transform.position = car.transform.position + new Vector3(0, 0, 5);
			Host.Step();
			Assert.False(car);
		}

		[Fact]
		public void TrafficCarsAreRemovedOnContactExceptWithTheRoadSurface()
		{
			Make("Main Camera").AddComponent<Taffic>();
			GameObject car = Make("Car", typeof(BoxCollider), typeof(trafficcollision));
			GameObject mover = Make("Mover", typeof(BoxCollider), typeof(Movement));
			Collider road = Make("polySurface43", typeof(BoxCollider)).collider;

			// Contact with polySurface43 keeps the car, and any other collision destroys it. The
			// Movement object is destroyed by a trigger with that same road object.
			Host.Collide("Enter", car.collider, road, Vector3.zero);
			Host.Step();
			Assert.True(car);
			Host.Collide("Enter", car.collider, Make("Wall", typeof(BoxCollider)).collider, Vector3.zero);
			Host.Trigger("Enter", mover.collider, road);
			Host.Step();
			Assert.False(car);
			Assert.False(mover);
		}

		[Fact]
		public void MoveToPointsVisitsEachWaypointInTurnLeavingATrail()
		{
			GameObject trail = Host.Prefab(Make("Trail"));
			Transform a = Make("A").transform, b = Make("B").transform;
			a.position = new Vector3(6, 0, 0);
			b.position = new Vector3(6, 0, 6);
			MoveToPoints mover = Script<MoveToPoints>("Mover", m => { m.timeToTake = 0.5f; m.trail = trail; m.locations = new List<Transform> { a, b }; });

			// Each leg takes 0.5 s: 31 frames reach A and 40 more reach B. Between 60 and 62 trail
			// clones are left behind.
			Host.Step(31);
			Assert.Equal(a.position, mover.transform.position);
			Host.Step(40);
			Assert.Equal(b.position, mover.transform.position);
			Assert.InRange(UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "Trail(Clone)"), 60, 62);
		}

		// World behaviours (and the traffic's lookAtDestination)
		[Fact]
		public void TruckStartsAtTheSelectedLevelAndTheArrowLooksAtItsGoal()
		{
			PlayerPrefs.SetInt("Selected Level", 2);
			GameObject arrow = null, truck = null;
			Host.Build(() =>
			{
				Transform positions = Make("LevelsPositions").transform;
				for (int i = 1; i <= 3; i++)
				{
					Transform level = Child("Level" + i, positions, Vector3.zero, false).transform;
					Child("Goal" + i, level, new Vector3(30 * i, 0, 40 * i), true);
					Child("CubeLevel" + i, level, new Vector3(5 * i, 0, -5), true);
				}
				truck = Make("Truck");
				arrow = Make("Arrow", typeof(lookAtDestination));
				Make("Start").AddComponent<LevelsInitPos>().Truck = truck;
			});
			Host.Step();

			// Selected Level 2 shows only Level2 and puts the truck on CubeLevel2 at (10, 0, -5).
			Assert.Equal(new[] { false, true, false }, Shown(GameObject.Find("LevelsPositions").transform));
			Assert.Equal(new Vector3(10, 0, -5), truck.transform.position);
			Assert.Equal("Goal2", arrow.GetComponent<lookAtDestination>().destination.name);
			// Goal2 is at (60, 0, 80), so from the origin the arrow faces (0.6, 0, 0.8).
			Assert.True(Vector3.Distance(new Vector3(0.6f, 0, 0.8f), arrow.transform.forward) < 1e-3f);
		}

		// Health
		[Fact]
		public void TwentyHitsFillTheDamageBarBlowUpTheBusAndShowGameOver()
		{
			GameObject bus = Make("Bus", typeof(Rigidbody));
			bus.transform.position = new Vector3(5, 0, 2);
			GameObject dialog = Make("GameOverDialog");
			dialog.SetActive(false);
			Transform bar = Make("DamageBar").transform;
			bar.localScale = new Vector3(0, 1, 1);
			PlayerHealthScript health = Make("Health", typeof(AudioSource)).AddComponent<PlayerHealthScript>();
			health.healthBar = bar;
			health.gameOverDialog = dialog;
			Host.Step();

			int hits = 0;
			// Hits until the bus is hidden, capped at 30. It takes 20 hits, each playing a sound,
			// and the bar reaches full scale.
			for (; bus.activeSelf && hits < 30; hits++)
				health.ReduceHealth();
			Assert.Equal(20, hits);
			Assert.Equal(1f, bar.localScale.x);
			Assert.Equal(20, health.audio.played.Count);
			Assert.True(bus.rigidbody.isKinematic);
			Assert.Equal(bus.transform.position, GameObject.Find("explosion(Clone)").transform.position);
			// The dialog appears between 3.9 and 4.1 s, and one video ad is counted.
			Host.Run(3.9f);
			Assert.False(dialog.activeSelf);
			Host.Run(0.2f);
			Assert.True(dialog.activeSelf);
			Assert.Equal(1, SelteMex.MelrovikAds.unityVideoCount);
		}

		[Fact]
		public void LightFadesInAndDiscoLightsStrobeOneAfterAnother()
		{
			Light glow = Make("Glow", typeof(Light)).light;
			glow.gameObject.AddComponent<Lightcontrol>();
			DiscoLightScript disco = Make("Disco").AddComponent<DiscoLightScript>();
			GameObject[] lights = Enumerable.Range(1, 6).Select(i => Child("Disco" + i, disco.transform, Vector3.zero, false, typeof(Light))).ToArray();
			disco.timeVar = 0.5f;
			disco.Light1 = lights[0]; disco.Light2 = lights[1]; disco.Light3 = lights[2];
			disco.Light4 = lights[3]; disco.Light5 = lights[4]; disco.Light6 = lights[5];

			Host.Step();
			// The glow starts at 0.001 and is near 0.9 after 600 frames. The disco lights show one
			// at a time at intensity 8 and wrap back to the first.
			Assert.Equal(0.001f, glow.intensity, 5);
			Assert.Equal(new[] { true, false, false, false, false, false }, Shown(disco.transform));
			Host.Run(0.6f);
			Assert.Equal(8f, lights[0].light.intensity);
			Host.Run(0.5f);
			Assert.Equal(new[] { false, true, false, false, false, false }, Shown(disco.transform));
			Host.Run(5.5f);
			Assert.Equal(new[] { true, false, false, false, false, false }, Shown(disco.transform));
			Host.Step(600);
			Assert.InRange(glow.intensity, 0.9f, 0.9011f);
		}

		[Fact]
		public void FloaterLiftsOnlyBelowItsFloatHeightDampedByItsRise()
		{
			Floater floater = Make("Barrel", typeof(Rigidbody)).AddComponent<Floater>();
			floater.floatHeight = 2;
			floater.bounceDamp = 0.05f;
			floater.transform.position = new Vector3(0, -1, 0);
			floater.rigidbody.velocity = new Vector3(0, 2, 0);
			Host.Step();
			// Below its float height the barrel gets one upward force, here 1.4 times 9.81. At y
			// 3, above the float height, no second force is added.
			Assert.Equal(9.81f * 1.4f, floater.rigidbody.forces.Single().y, 3);
			floater.transform.position = new Vector3(0, 3, 0);
			Host.Step();
			Assert.Single(floater.rigidbody.forces);
		}

		[Fact]
		public void RotatorsAndTruckWheelsSpinAtTheirRates()
		{
			RotationScript sign = Make("Sign").AddComponent<RotationScript>();
			CarRotationScript turntable = Make("Turntable").AddComponent<CarRotationScript>();
			GameObject tyre = Make("Tyre");
			TRUCKWHEELROTATION truck = Make("Truck", typeof(WheelCollider)).AddComponent<TRUCKWHEELROTATION>();
			truck.wheels = new[] { truck.GetComponent<WheelCollider>() };
			truck.wheels[0].rpm = 10;
			truck.tyres = new[] { tyre };

			// After 30 frames the sign is at 25 degrees and the turntable at 330, having turned
			// the other way. 10 rpm is 60 degrees per second, so the tyre's 30 degrees means half
			// a second has passed.
			Host.Step(30);
			Assert.Equal(25f, sign.transform.eulerAngles.y, 1);
			Assert.Equal(330f, turntable.transform.eulerAngles.y, 1);
			Assert.Equal(30f, tyre.transform.eulerAngles.x, 1);
		}

		[Fact]
		public void TrailerSpinsItsTyresAndBrakesAllWheelsWhileBrakingIsSet()
		{
			trailer t = Make("Trailer", typeof(Rigidbody)).AddComponent<trailer>();
			t.rigidbody.mass = 1500;
			t.wheels = Enumerable.Range(0, 4).Select(i => Make("Wheel" + i, typeof(WheelCollider)).GetComponent<WheelCollider>()).ToArray();
			t.tyres = Enumerable.Range(0, 4).Select(i => Make("Tyre" + i)).ToArray();
			t.wheels[3].rpm = 10;
			trailer.isBraking = true;
			Host.Step(30);
			// While isBraking is set, each wheel's brakeTorque is 60. Only the tyre of the wheel
			// with rpm turns. Clearing the flag resets the torque to 0.
			Assert.All(t.wheels, w => Assert.Equal(60f, w.brakeTorque, 3));
			Assert.Equal(new[] { 0f, 0f, 0f, 30f }, t.tyres.Select(y => (float)Math.Round(y.transform.eulerAngles.x, 1)));
			trailer.isBraking = false;
			Host.Step();
			Assert.All(t.wheels, w => Assert.Equal(0f, w.brakeTorque));
		}

		[Fact]
		public void LifeBarBlinksForItsRoundsThenRestsAndDrawsOnlyWhenActive()
		{
			Host.SetScreen(1600, 960);
			GameObject prefabTimer = Make("Timer", typeof(Timer));
			prefabTimer.SetActive(false);
			SpritesheetAnimation bar = Make("GamePlay").AddComponent<SpritesheetAnimation>();
			Func<string> shown = () => Host.Drawn.Single(d => d.kind == "Texture").texture.name;

			Host.Step();
			Assert.Equal("life box", shown());
			Rect r = Host.Drawn.Single().rect;
			// At 1600 x 960 the life box is drawn at (1160, 110) with size 202 x 74.
			Assert.Equal(new[] { 1160f, 110f, 202f, 74f }, new[] { r.x, r.y, r.width, r.height }.Select(v => (float)Math.Round(v, 2)));
			bar.Animate(2, prefabTimer);
			Host.Step();
			List<string> seen = new List<string> { shown() };
			for (int i = 0; i < 120; i++, Host.Step())
				if (seen.Last() != shown())
					seen.Add(shown());
			// Animate(2, ...) alternates life box2 and life box twice, then rests on life box.
			// Inactive, the bar draws nothing.
			Assert.Equal(new[] { "life box2", "life box", "life box2", "life box" }, seen);
			bar.SetActive(false);
			Host.Step();
			Assert.Empty(Host.Drawn);
		}

		[Fact]
		public void PassengerFadesToHalfAndBackAndSandDropsAfterFiveSeconds()
		{
			GameObject passenger = Make("Passenger", typeof(MeshRenderer), typeof(PassengerAnimatio));
			GameObject sand = Make("Sand", typeof(Animation), typeof(SandAnimationScipt));

			Host.Run(0.5f);
			// Alpha drops to about 0.5 by 0.5 s and is back near 1 by 1 s. The sand plays down
			// between 4.9 and 5.1 s.
			Assert.InRange(passenger.renderer.material.color.a, 0.49f, 0.54f);
			Host.Run(0.5f);
			Assert.InRange(passenger.renderer.material.color.a, 0.96f, 1f);
			Host.Run(3.9f);
			Assert.Empty(sand.animation.played);
			Host.Run(0.2f);
			Assert.Equal(new[] { "down" }, sand.animation.played);
		}

		[Fact]
		public void GlassBreaksIntoShardsWithASoundAndGoesAfterTenSeconds()
		{
			GameObject shards = Host.Prefab(Make("BrokenGlass"));
			GameObject pane = Make("Pane", typeof(MeshRenderer), typeof(BoxCollider));
			glassBreaker breaker = pane.AddComponent<glassBreaker>();
			breaker.brokenGlass = shards;
			breaker.breakSounds = new[] { new AudioClip { name = "crack" } };
			pane.transform.position = new Vector3(1, 2, 3);
			pane.transform.rotation = Quaternion.Euler(0, 45, 0);
			pane.transform.localScale = new Vector3(2, 3, 0.1f);

			Host.Collide("Enter", pane.collider, Make("Truck", typeof(BoxCollider)).collider, pane.transform.position);
			// The hit hides the pane's renderer and collider and places the shards at the pane's
			// pose as its child. It plays the only break sound, and both objects are gone between
			// 9.9 and 10.1 s.
			GameObject broken = GameObject.Find("BrokenGlass(Clone)");
			Assert.False(pane.renderer.enabled);
			Assert.False(pane.collider.enabled);
			Assert.True(Vector3.Distance(pane.transform.position, broken.transform.position) < 1e-4f);
			Assert.Equal(45f, broken.transform.eulerAngles.y, 3);
			Assert.Same(pane.transform, broken.transform.parent);
			Assert.Equal(Vector3.one, broken.transform.localScale); // the window's world scale
			Assert.Equal("crack", pane.audio.played.Single().name);
			Host.Run(9.9f);
			Assert.True(pane);
			Host.Run(0.2f);
			Assert.False(pane);
			Assert.False(broken);
		}

		[Theory]
		[InlineData("boat1", "BoxLuggage", false)]
		[InlineData("boat1", "luggage", true)]
		[InlineData("boat2", "BoxLuggage", true)]
		public void BoxCargoIsLeftOffTheFirstBoat(string car, string tag, bool aboard)
		{
			// Only a BoxLuggage item on boat1 is hidden.
			PlayerPrefs.SetString("selected_car", car);
			GameObject cargo = Make("Cargo", typeof(Rigidbody), typeof(luggageColl));
			cargo.tag = tag;
			Host.Step();
			Assert.Equal(aboard, cargo.activeSelf);
		}

		[Fact]
		public void DraggingPansTheViewOppositeToThePointerUntilReleased()
		{
			GameObject view = Make("Main Camera", typeof(Camera), typeof(ViewDrag));
			view.tag = "MainCamera";
			view.camera.orthographic = true;
			Host.MouseDown(400, 240);
			Host.Step();
			Host.MousePosition(496, 288); // 2 and 1 units away at size 5
			Host.Step();
			Assert.Equal(-2f, view.transform.position.x, 3);
			Assert.Equal(-1f, view.transform.position.y, 3);
			// After release, moving the pointer no longer pans.
			Host.MouseUp(496, 288);
			Host.Step();
			Host.MousePosition(100, 100);
			Host.Step();
			Assert.Equal(-2f, view.transform.position.x, 3);
		}

		[Fact]
		public void CombineMeshesMergesChildrenPerMaterialAndHidesThem()
		{
			Material road = new Material(), grass = new Material();
			GameObject props = Make("Props");
			props.transform.position = new Vector3(10, 0, 0);
			// Two road parts and one grass part under Props at x 10, placed at x 11, 12 and 13.
			GameObject[] parts = new[] { road, road, grass }.Select((m, i) =>
			{
				GameObject p = Child("Part" + i, props.transform, new Vector3(11 + i, 0, 0), true, typeof(MeshFilter), typeof(MeshRenderer));
				p.renderer.sharedMaterial = m;
				return p;
			}).ToArray();
			props.AddComponent<CombineMeshes>();
			Host.Step();

			List<GameObject> combined = props.transform.Cast<Transform>().Where(t => t.name == "Combined mesh").Select(t => t.gameObject).ToList();
			Assert.Equal(new[] { road, grass }, combined.Select(c => c.renderer.material));
			CombineInstance[] roads = combined[0].GetComponent<MeshFilter>().mesh.combined;
			// Instances are stored in the parent's space, so the road parts at x 11 and 12 under
			// Props at 10 give offsets 1 and 2.
			Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) }, roads.Select(c => c.transform.MultiplyPoint3x4(Vector3.zero)));
			Assert.Single(combined[1].GetComponent<MeshFilter>().mesh.combined);
			Assert.All(parts, p => Assert.False(p.renderer.enabled));
		}

		[Fact]
		public void PoolLendsBulletsThatFlyAndReturnAfterThreeSecondsOrAHit()
		{
			GameObject bullet = null;
			Host.Build(() => bullet = Host.Prefab(Make("Bullet", typeof(Rigidbody), typeof(BoxCollider), typeof(BulletScript))));
			// Two pooled bullets. With both lent out, GetPooledObject returns null until one comes
			// back.
			PoolManager pool = Script<PoolManager>("Pool", p => { p.pooledObject = bullet; p.pooledAmount = 2; });
			Host.Step();
			GameObject first = PoolManager.current.GetPooledObject();
			first.transform.rotation = Quaternion.Euler(0, 90, 0);
			first.SetActive(true);
			// Activating a bullet turned 90 degrees pushes it along +x with force 100.
			Assert.Equal(100f, first.rigidbody.forces.Last().x, 3);
			GameObject second = pool.GetPooledObject();
			second.SetActive(true);
			Assert.Null(pool.GetPooledObject());

			// A hit returns the bullet at once. An unhit bullet returns between 2.9 and 3.1 s
			// after activation.
			Host.Collide("Enter", second.collider, Make("Wall", typeof(BoxCollider)).collider, Vector3.zero);
			Assert.False(second.activeSelf);
			Assert.Same(second, pool.GetPooledObject());
			Host.Run(2.9f);
			Assert.True(first.activeSelf);
			Host.Run(0.2f);
			Assert.False(first.activeSelf);

			first.SetActive(true);
			second.SetActive(true);
			// With canGrow set and no bullet free, a new one is created.
			pool.canGrow = true;
			GameObject third = pool.GetPooledObject();
			Assert.DoesNotContain(third, new[] { first, second, null });
			Assert.True(third.activeSelf); // handed out already active
		}

		[Fact]
		public void SelectedPackShowsAtTheLevelSpawnAndQuitIsReported()
		{
			PlayerPrefs.SetInt("PackSelected", 2);
			PlayerPrefs.SetInt("Selected Level", 3);
			Transform textures = Make("Textures").transform, levels = Make("Levels").transform, spawns = Make("Spawns").transform;
			for (int i = 0; i < 3; i++)
			{
				Child("Pack" + i, textures, Vector3.zero, false);
				Child("Level" + i, levels, Vector3.zero, false);
				Child("Spawn" + i, spawns, new Vector3(i, 0, 7), true).transform.eulerAngles = new Vector3(0, 30 * i, 0);
			}
			ShowSelectedBusScript bus = Script<ShowSelectedBusScript>("Bus", s => { s.textures = textures; s.levels = levels; s.spawns = spawns; });

			// Pack 2 shows Pack1 and level 3 shows Level2, both indexed from one. The bus moves to
			// Spawn2 at (2, 0, 7) with a 60 degree yaw, and Level Time is set to 320.
			Assert.Equal(new[] { false, true, false }, Shown(textures));
			Assert.Equal(new[] { false, false, true }, Shown(levels));
			Assert.Equal(new Vector3(2, 0, 7), bus.transform.position);
			Assert.Equal(60f, bus.transform.eulerAngles.y, 3);
			Assert.Equal(320, PlayerPrefs.GetInt("Level Time"));
			// Quitting is counted once by the ads stub.
			Host.Quit();
			Assert.Equal(1, SelteMex.MelrovikAds.quitCount);
		}

		[Fact]
		public void StarsShowEachLevelsBestAndLockedLevelsShowNone()
		{
			PlayerPrefs.SetInt("levels", 2);
			PlayerPrefs.SetInt("Level1Stars", 3);
			PlayerPrefs.SetInt("Level2Stars", 1);
			PlayerPrefs.SetInt("Level3Stars", 2);
			GameObject[] stars = Enumerable.Range(1, 3).Select(i =>
			{
				GameObject s = Make("Level" + i);
				for (int c = 0; c < 6; c++)
					Child("Star" + c, s.transform, Vector3.zero, true, typeof(SpriteRenderer)).renderer.enabled = false;
				return s;
			}).ToArray();
			Make("Stars").AddComponent<StarScriptHandler>().stars = stars;
			Host.Step();

			// levels = 2 unlocks Level1 and Level2, which light as many of their first three stars
			// as saved. Locked Level3 has all its star objects deactivated, while unlocked levels
			// only toggle renderers.
			Func<int, bool[]> lit = i => stars[i].transform.Cast<Transform>().Take(3).Select(t => t.GetComponent<SpriteRenderer>().enabled).ToArray();
			Assert.Equal(new[] { true, true, true }, lit(0));
			Assert.Equal(new[] { true, false, false }, lit(1));
			Assert.DoesNotContain(true, Shown(stars[2].transform));
			Assert.DoesNotContain(false, Shown(stars[1].transform));
		}

		[Fact]
		public void SpriteButtonsSwapOnPressAndFireOnlyOnReleaseInside()
		{
			Sprite up = MakeSprite("up"), down = MakeSprite("down");
			Child("Main Camera", null, new Vector3(0, 0, -10), true, typeof(Camera)).tag = "MainCamera";
			Func<string, float, GameObject> place = (name, x) =>
			{
				GameObject g = Child(name, null, new Vector3(x, 0, 0), true, typeof(SpriteRenderer));
				g.GetComponent<SpriteRenderer>().sprite = up;
				return g;
			};
			Dailogesbutton dialog = place("Mainmenu", -4).AddComponent<Dailogesbutton>();
			dialog.texture1 = up; dialog.texture2 = down;
			Make("Checker", typeof(check));
			Button play = place("PlayButton", 0).AddComponent<Button>();
			play.texture1 = up; play.texture2 = down;
			int plays = 0;
			play.TouchDown_Click_Event += () => plays++;
			buttonChange settings = place("Settings", 4).AddComponent<buttonChange>();
			settings.btnSelect = down; settings.btnOrignal = up;
			Func<Component, string> image = c => c.GetComponent<SpriteRenderer>().sprite.name;
			MainMenuSceneScript.disableButtons = false;
			Host.Step();
			float left = 234, right = 566; // x -4 and 4 seen from 10 units; each button is 80 x 48 px

			Host.MouseDown(left, 240);
			Host.Step();
			Assert.Equal("down", image(dialog));
			// Pressing swaps the sprite to down. Releasing within the button prints works and
			// restores up. A click 60 px off falls outside the button's ±40 px and prints nothing.
			Assert.Contains("works", Printed(() => { Host.MouseUp(left + 30, 250); Host.Step(); }));
			Assert.Equal("up", image(dialog));
			Assert.DoesNotContain("works", Printed(() => Host.Click(left + 60, 240)));

			// Clicks while disableButtons is set are ignored, so play fires once.
			Host.Click(400, 240);
			MainMenuSceneScript.disableButtons = true;
			Host.Click(400, 240);
			MainMenuSceneScript.disableButtons = false;
			Assert.Equal(1, plays);

			Host.MouseDown(right, 240);
			Host.Step();
			Assert.Equal("down", image(settings));
			// Releasing outside the settings button restores its original sprite.
			Host.MouseUp(10, 10);
			Host.Step();
			Assert.Equal("up", image(settings));
		}

		[Fact]
		public void GuiTexturesScaleToTheScreen()
		{
			Host.SetScreen(1920, 1280);
			GUITexture icon = Make("Icon", typeof(GUITexture)).guiTexture;
			icon.pixelInset = new Rect(480, 320, 240, 160);
			icon.gameObject.AddComponent<MultiresolutionObject>();
			GameObject background = Make("Background", typeof(GUITexture));
			background.tag = "bg1";
			Make("CarSelection", typeof(CarSelectionSceneMultiresolution));
			Screen.orientation = ScreenOrientation.Portrait;
			Host.Step();

			// At 1920 x 1280 every value of the icon's inset doubles. The bg1 background fills the
			// screen centred on the origin, and the orientation is forced to LandscapeLeft.
			Assert.Equal(new Rect(960, 640, 480, 320), icon.pixelInset);
			Assert.Equal(new Rect(-960, -640, 1920, 1280), background.guiTexture.pixelInset);
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		}

		[Fact]
		public void GreenAnimationClosesOnlyForTheCars()
		{
			GameObject green = Make("Green", typeof(BoxCollider), typeof(GreenAnimationClose));
			// Objects that are not under Cars leave the green marker shown. A child of Cars hides
			// it.
			Host.Trigger("Enter", green.collider, Make("Walker", typeof(BoxCollider)).collider);
			Assert.True(green.activeSelf);
			GameObject truck = Child("Truck", Make("Cars").transform, Vector3.zero, true, typeof(BoxCollider));
			Host.Trigger("Enter", green.collider, truck.collider);
			Assert.False(green.activeSelf);
		}

		[Fact]
		public void TestingScriptsPrintWhatTheyTouch()
		{
			GameObject tester = Make("Tester", typeof(BoxCollider), typeof(colliderTesting), typeof(GrassColissionScript));
			GameObject rock = Make("Rock", typeof(BoxCollider));
			rock.tag = "Stone";
			string log = Printed(() =>
			{
				Host.Collide("Enter", tester.collider, rock.collider, Vector3.zero);
				Host.Trigger("Enter", tester.collider, rock.collider);
			});
			// Both testing scripts print a line naming what they touched: the rock's tag on
			// collision and its name on trigger.
			Assert.Contains("Testing : Stone", log);
			Assert.Contains("collison nae ?Rock", log);
		}
	}
}
