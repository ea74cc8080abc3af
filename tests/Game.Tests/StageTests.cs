/*
 * Drives the road-building stages from digging through to the final patch. FillLevel builds the
 * objects a level scene needs: docks, arm and lift buttons, sand, truck bed, sand and roller
 * lanes, white lines and markers. It adds the game scripts inside Host.Build blocks once every
 * object they refer to exists. Tests then simulate trigger touches, HUD presses and elapsed time
 * to walk the excavator, truck, roller and painter in turn. Load must run first in each stage test
 * because it fills the fields the helpers use. Dig and ToTruck replay the early stages so later
 * tests can start mid-sequence.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StageTests : Play
	{
		/// <summary>
		/// Handles to scene objects and scripts. FillLevel sets them on each Load, and xUnit gives
		/// each test a fresh instance, so they never carry over between tests.
		/// </summary>
		GamePlayScript play;
		SmoothFollow follow;
		Camera hud;
		SwitchCarScript dig, dock2;
		SandPickScript pick;
		TruckLiftControls lift;
		RoadObjectiveScript road;
		GameObject boat1, boat2, boat3, boat4, excavator, bucket, checkBox, baseObj, sand, buckSand, truckBed, tsand, tipper, pointer, truckPointer, parkingPointer;
		GameObject leftBase, rightBase, upBeam, downBeam, up2, down2, gas, race, upLift, downLift, patch1;
		GameObject lane1, lane2, roller1, roller2, green1, green2, greenC, parking, finalPatch;
		GameObject[] lines;

		/// <summary>
		/// Creates a named object with the given components, parented to parent so transform.Find
		/// on the parent reaches it.
		/// </summary>
		static GameObject Child(GameObject parent, string name, params Type[] types)
		{
			GameObject g = new GameObject(name, types);
			g.transform.parent = parent.transform;
			return g;
		}

		/// <summary>
		/// Creates a HUD button at height 100 and depth 10 with its own x, so Press can find it
		/// through the HUD camera. Both multi-resolution options are turned off. The button starts
		/// hidden until a stage shows it.
		/// </summary>
		GameObject Button(string name, float x)
		{
			GameObject b = Make(name, typeof(SpriteRenderer), typeof(BoxCollider));
			b.transform.position = new Vector3(x, 100f, 10f);
			DialogButton button = b.AddComponent<DialogButton>();
			button.MultiresPosition = button.MultiresScale = false;
			b.SetActive(false);
			return b;
		}

		// A road lane: ten hidden pieces named Gray1..Gray10, each with the given script.
		static GameObject Lane(string name, Type script, bool active)
		{
			GameObject lane = Make(name);
			// The pieces are named Gray1..Gray10 so the L1G/L2G/R1G/R2G fields of
			// RoadObjectiveScript can be filled by name later, for example Gray4 into R1G4.
			for (int i = 1; i <= 10; i++)
				Child(lane, "Gray" + i, typeof(MeshRenderer), typeof(BoxCollider), script).GetComponent<MeshRenderer>().enabled = false;
			lane.SetActive(active);
			return lane;
		}

		void FillLevel()
		{
			follow = Level.MainCamera.GetComponent<SmoothFollow>();
			hud = Level.HudCamera;
			play = Level.Game;
			GameObject g = Level.GamePlay;
			// Every boat gets a collider and Detection, so touches can reach it and its TruckDone
			// and startDetection flags can be checked.
			foreach (GameObject boat in Level.Boats)
			{
				boat.AddComponent<BoxCollider>();
				boat.AddComponent<Detection>();
			}
			// The tests use boat1 as the excavator, boat2 as the truck, boat3 as the roller and
			// boat4 as the painter.
			boat1 = Level.Boats[0]; boat2 = Level.Boats[1]; boat3 = Level.Boats[2]; boat4 = Level.Boats[3];
			excavator = Child(boat1, "Body", typeof(BoxCollider));
			excavator.tag = "Excavator";
			// Base comes from the loaded level. The bucket and both beams are added under it so
			// the arm turns them together.
			baseObj = boat1.transform.Find("Base").gameObject;
			bucket = Child(baseObj, "Bucket", typeof(BoxCollider));
			bucket.tag = "Bucket";
			Child(baseObj, "MainBeam");
			Child(baseObj, "SmallBeam");
			tipper = Child(boat2, "tipper", typeof(Animation));
			// These two positions are the docking points. The first test expects boat1 to snap to
			// exactly (5, 1, 5) and then (30, 1, 0).
			Make("SandPos").transform.position = new Vector3(5f, 1f, 5f);
			Make("TruckPos").transform.position = new Vector3(30f, 1f, 0f);

			leftBase = Button("LeftBase", -6f);
			rightBase = Button("RightBase", -3f);
			upBeam = Button("UpBeam", 3f);
			downBeam = Button("DownBeam", 6f);
			up2 = Make("Up2");
			down2 = Make("Down2");
			// Gas and Race are the same object, so any script hiding the race button also hides
			// gas.
			gas = race = Level.Gas;
			upLift = Make("UpLift");
			downLift = Make("DownLift");
			pointer = Make("Pointer");
			truckPointer = Make("TruckPointer");
			parkingPointer = Make("ParkingPointer");
			parkingPointer.SetActive(false);
			green1 = Make("Green1");
			GameObject character = Make("Character", typeof(Animation));
			GameObject gear = Level.Gearlevel, brake = Level.Break, baseSound = Make("BaseSound"), beamSound = Make("BeamSound");

			sand = Make("Sand", typeof(BoxCollider), typeof(Animation));
			buckSand = Child(bucket, "BuckSand");
			buckSand.SetActive(false);
			checkBox = Make("CheckBox", typeof(BoxCollider));
			truckBed = Child(boat2, "TruckBed", typeof(BoxCollider));
			tsand = Child(boat2, "TSand", typeof(Animation));
			Make("DustP", typeof(MeshRenderer));

			// Scripts are added here only after all the objects they point to exist.
			Host.Build(() =>
			{
				pick = sand.AddComponent<SandPickScript>();
				pick.GP = g;
				pick.Sand = sand;
				pick.BuckSand = buckSand;
				checkBox.AddComponent<CheckBoxScript>().Sand = sand;
				// Both docks get identical references. The first, dig, is the sand dock and the
				// second, dock2, is the truck dock.
				foreach (string name in new[] { "SwitchCar", "SwitchCar2" })
				{
					SwitchCarScript s = Make(name, typeof(BoxCollider)).AddComponent<SwitchCarScript>();
					s.GP = g; s.MC = Level.MainCamera.gameObject; s.Car1 = boat1; s.Car2 = boat2; s.Sand = sand; s.Character = character;
					s.Pointer = pointer; s.BaseSound = baseSound; s.BeamSound = beamSound;
					s.LeftBase = leftBase; s.RightBase = rightBase; s.UpBeam = upBeam; s.DownBeam = downBeam; s.Up2 = up2; s.Down2 = down2;
					s.Gas = gas; s.gear = gear; s.Brake = brake; s.Green1 = green1;
					if (name == "SwitchCar") dig = s; else dock2 = s;
				}
				// The sand pick and the truck bed both refer to the sand dock's object.
				pick.SWCS = dig.gameObject;
				TruckSandScript t = truckBed.AddComponent<TruckSandScript>();
				t.Sand = sand; t.BuckSand = buckSand; t.CarSwitch = dig.gameObject; t.Pointer = truckPointer; t.ParkingPointer = parkingPointer;
				t.Car1 = boat1; t.Car2 = boat2;
				// All three arm fields point at the one base object.
				t.MainBeam = t.SmallBeam = t.Bucket = baseObj;

				lift = Make("LiftControls").AddComponent<TruckLiftControls>();
				lift.Truck = tipper; lift.UpLiftButton = upLift; lift.DownLiftButton = downLift;
				lift.Race = race; lift.Break = brake; lift.Gear = gear;
				GameObject road1 = Make("Road1", typeof(Animation));
				patch1 = Child(road1, "Patch1", typeof(BoxCollider), typeof(OnRoadPatchHit));
			});
			// The lift buttons stay hidden until the truck touches a road patch.
			upLift.SetActive(false);
			downLift.SetActive(false);

			// Only sand lane 1 starts shown. Lane 2 and both roller lanes appear as earlier lanes
			// are finished.
			lane1 = Lane("Lane1SmallGray", typeof(SandDrop), true);
			lane2 = Lane("Lane2SmallGray", typeof(SandDrop), false);
			roller1 = Lane("Lane1RollerGray", typeof(RollerScript), false);
			roller2 = Lane("Lane2RollerGray", typeof(RS2), false);
			// Passing true includes the inactive lane 2, whose pieces would otherwise be skipped.
			foreach (SandDrop d in lane1.GetComponentsInChildren<SandDrop>().Concat(lane2.GetComponentsInChildren<SandDrop>(true)))
			{
				d.boat2Tipper = tipper;
				d.Dust = GameObject.Find("DustP");
			}
			// The two roller lanes hold different script types with same-named fields, so the lane
			// references are set by reflection.
			foreach (GameObject lane in new[] { roller1, roller2 })
				foreach (MonoBehaviour m in lane.GetComponentsInChildren<MonoBehaviour>(true))
				{
					m.GetType().GetField("Lane1SmallGray").SetValue(m, lane1);
					m.GetType().GetField("Lane2SmallGray").SetValue(m, lane2);
				}
			// The painter's three white lines start hidden, with their renderers off.
			lines = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				lines[i] = Make("WL" + (i + 1), typeof(MeshRenderer), typeof(BoxCollider), typeof(WhiteLineScript));
				lines[i].GetComponent<MeshRenderer>().enabled = false;
				lines[i].SetActive(false);
			}
			green2 = Make("Green2"); greenC = Make("GreenC"); parking = Make("ParkingArea"); finalPatch = Make("RoadPatchFinal");
			green2.SetActive(false); greenC.SetActive(false); parking.SetActive(false); finalPatch.SetActive(false);
			Host.Build(() =>
			{
				road = Make("RoadObjective").AddComponent<RoadObjectiveScript>();
				road.GP = g; road.Car2 = boat2; road.Car3 = boat3; road.Car4 = boat4;
				road.Green1 = green1; road.Green2 = green2; road.GreenC = greenC; road.ParkingArea = parking; road.RoadPatchFinal = finalPatch;
				road.WL1 = lines[0]; road.WL2 = lines[1]; road.WL3 = lines[2];
				road.Lane1SmallGray = lane1; road.Lane2SmallGray = lane2; road.Lane1RollerGray = roller1; road.Lane2RollerGray = roller2;
				// Fills the forty per-piece fields by name. For example, prefix "R1G" with i = 4
				// sets R1G4 to roller1's Gray4.
				foreach (var (prefix, lane) in new[] { ("L1G", lane1), ("L2G", lane2), ("R1G", roller1), ("R2G", roller2) })
					for (int i = 1; i <= 10; i++)
						typeof(RoadObjectiveScript).GetField(prefix + i).SetValue(road, lane.transform.Find("Gray" + i).gameObject);
			});
		}

		void Load(int level = 6)
		{
			// Most tests use level 6. Others pass 1, 2, 3, 4, 5 or 7 to reach level-specific
			// branches. The two frames let start-up code run.
			Level.Load(level, FillLevel);
			Host.Step(2);
		}

		/// <summary>
		/// Sends a trigger enter from a's collider to b's, so both objects need a Collider.
		/// </summary>
		static void Touch(GameObject a, GameObject b) { Host.Trigger("Enter", a.GetComponent<Collider>(), b.GetComponent<Collider>()); }

		void Press(GameObject button, int frames)
		{
			// Converts the button's world position through the HUD camera to a screen point. It
			// holds the mouse there for the given number of frames, then releases and steps once
			// more so release handling runs.
			Vector3 p = hud.WorldToScreenPoint(button.transform.position);
			Host.MouseDown(p.x, p.y);
			Host.Step(frames);
			Host.MouseUp(p.x, p.y);
			Host.Step();
		}

		void Drive(GameObject vehicle, GameObject lane)
		{
			// Touches every piece of the lane in child order, then steps once.
			foreach (Transform piece in lane.transform)
				Touch(vehicle, piece.gameObject);
			Host.Step();
		}

		// The excavator docks at the sand, lifts the bucket out of the check box, lowers it into the sand and is sent off.
		void Dig()
		{
			// Each step of the dig depends on the previous one: dock, turn the base left for 30
			// frames, raise the beam and wait 2 s for downBeam, leave the check box, lower, and
			// touch the sand.
			Touch(excavator, dig.gameObject);
			Host.Step();
			Press(leftBase, 30);
			Press(upBeam, 1);
			Host.Run(2f);
			Host.Trigger("Exit", bucket.GetComponent<Collider>(), checkBox.GetComponent<Collider>());
			Press(downBeam, 1);
			Touch(bucket, sand);
			// 3.2 s covers the 2.1 s sand pick plus the further 1.1 s after which the first test
			// finds the excavator undocked.
			Host.Run(3.2f);
		}

		void ToTruck()
		{
			// Digs, docks at the truck, empties the bucket onto the bed, then waits past the 2.1 s
			// handover to the truck.
			Dig();
			Touch(excavator, dock2.gameObject);
			Touch(bucket, truckBed);
			Host.Run(2.1f);
		}

		[Fact]
		public void ExcavatorDocksAtTheSandDigsWithTheButtonsAndDocksAgainAtTheTruck()
		{
			Load();
			Touch(excavator, dig.gameObject);
			Host.Step();
			// Docking snaps the excavator to SandPos and makes it kinematic. It swaps the driving
			// buttons for the arm buttons and clears the steering texture.
			Assert.True(play.isDocked);
			Assert.Equal(new Vector3(5f, 1f, 5f), boat1.transform.position);
			Assert.True(boat1.rigidbody.isKinematic);
			Assert.True(leftBase.activeSelf && rightBase.activeSelf && up2.activeSelf && down2.activeSelf);
			Assert.False(gas.activeSelf || pointer.activeSelf || upBeam.activeSelf);
			Assert.Null(boat1.GetComponent<Rotation>().texture_steering);

			Press(leftBase, 30);
			// Thirty frames of holding turn the base left to between 340 and 359 degrees, wrapping
			// below 0. Releasing clears isRotateLeft and reveals upBeam.
			Assert.InRange(baseObj.transform.localEulerAngles.y, 340f, 359f);
			Assert.False(dig.isRotateLeft);
			Assert.True(upBeam.activeSelf);
			Assert.False(up2.activeSelf);

			Press(upBeam, 1);
			Assert.False(upBeam.activeSelf);
			Assert.True(up2.activeSelf);
			Host.Run(2f);
			Assert.True(downBeam.activeSelf);
			Host.Trigger("Exit", bucket.GetComponent<Collider>(), checkBox.GetComponent<Collider>());
			Press(downBeam, 1);
			Touch(bucket, sand);
			// Lowering into the sand plays down3 once and shows the sand in the bucket.
			Assert.Equal(new[] { "down3" }, sand.animation.played);
			Assert.True(buckSand.activeSelf);

			Host.Run(2.1f);
			// At 2.1 s the pick is done with one vibration and the arm buttons hidden. 1.1 s later
			// the excavator is released to drive, the camera follows it and the base angle is
			// reset to zero.
			Assert.True(pick.SandPickDone);
			Assert.Equal(1, Host.Vibrations);
			Assert.False(leftBase.activeSelf || upBeam.activeSelf || downBeam.activeSelf);
			Host.Run(1.1f);
			Assert.False(play.isDocked);
			Assert.False(boat1.rigidbody.isKinematic);
			Assert.True(gas.activeSelf && truckPointer.activeSelf);
			Assert.NotNull(boat1.GetComponent<Rotation>().texture_steering);
			Assert.Same(boat1.transform, follow.target);
			Assert.Equal(Vector3.zero, baseObj.transform.localEulerAngles);

			Touch(excavator, dock2.gameObject);
			Host.Step();
			Assert.True(play.isDocked);
			// The second dock snaps the excavator to TruckPos and shows the base buttons again.
			Assert.Equal(new Vector3(30f, 1f, 0f), boat1.transform.position);
			Assert.True(leftBase.activeSelf && rightBase.activeSelf);
			Assert.Empty(Host.Errors);
		}
	
		[Fact]
		public void FullBucketFillsTheTruckWhichLiftsOnThePatchAndFillsBothLanesForTheRoller()
		{
			Load();
			Dig();
			Touch(excavator, dock2.gameObject);
			Host.Step();
			// Emptying the bucket onto the bed plays down1 on the truck sand and marks both the
			// excavator and the truck as done.
			Touch(bucket, truckBed);
			Assert.True(tsand.activeSelf);
			Assert.Equal(new[] { "down1" }, tsand.animation.played);
			Assert.False(buckSand.activeSelf || truckPointer.activeSelf);
			Assert.True(boat1.GetComponent<Detection>().TruckDone && boat2.GetComponent<Detection>().TruckDone);
			Assert.True(parkingPointer.activeSelf);

			// 2.1 s later the excavator is hidden and control, the camera and the saved
			// selected_car pass to boat2.
			Host.Run(2.1f);
			Assert.False(boat1.activeSelf);
			Assert.Same(boat2, play.selectedCar);
			Assert.Equal("boat2", PlayerPrefs.GetString("selected_car"));
			Assert.Same(boat2.transform, follow.target);
			Assert.True(boat2.GetComponent<CarController>().enabled && boat2.GetComponent<Rotation>().enabled);
			Assert.False(leftBase.activeSelf || rightBase.activeSelf);

			// The patch stops the truck and offers the lift. Up plays the tipper and fills the
			// patch's parent road, then driving resumes.
			Touch(boat2, patch1);
			Assert.True(upLift.activeSelf && downLift.activeSelf);
			Assert.False(race.activeSelf || boat2.GetComponent<Rotation>().enabled);
			Assert.True(boat2.rigidbody.isKinematic);
			lift.UpLiftButtonClicked();
			Host.Step();
			Assert.Equal(new[] { "Up" }, tipper.animation.played);
			Assert.Equal(new[] { "FullRoadAnim" }, patch1.transform.parent.animation.played);
			Assert.True(race.activeSelf && boat2.GetComponent<Rotation>().enabled);
			Assert.False(upLift.activeSelf || boat2.rigidbody.isKinematic);

			// Filling lane 1 shows lane 2 and Green2 and hides Green1. Filling lane 2 opens roller
			// lane 1, swaps the markers back, and 2.1 s later hands control to boat3.
			Drive(boat2, lane1);
			Assert.True(lane2.activeSelf && green2.activeSelf);
			Assert.False(green1.activeSelf);
			Drive(boat2, lane2);
			Assert.True(green1.activeSelf && roller1.activeSelf);
			Assert.False(green2.activeSelf);
			Host.Run(2.1f);
			Assert.False(boat2.activeSelf);
			Assert.Equal("boat3", PlayerPrefs.GetString("selected_car"));
			Assert.Same(boat3, play.selectedCar);
			Assert.Same(boat3.transform, follow.target);
			// After 5 s more, Level.Car(3) reports the stage as started.
			Host.Run(5f);
			Assert.True(Level.Car(3).isGameStart);
			Assert.Empty(Host.Errors);
		}
	
		[Fact]
		public void RollerThenPainterFinishTheRoadAndThePainterIsHandedToTheParking()
		{
			Load();
			ToTruck();
			Drive(boat2, lane1);
			Drive(boat2, lane2);
			Host.Run(2.1f);

			// Rolling lane 1 switches off every sand piece renderer of lane 1 and opens roller
			// lane 2 with Green2.
			Drive(boat3, roller1);
			Assert.All(lane1.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
			Assert.True(roller2.activeSelf && green2.activeSelf);
			// Rolling lane 2 shows all three white lines and hides both sand lanes. 2.1 s later
			// control passes to the painter, boat4, with GreenC shown.
			Drive(boat3, roller2);
			Assert.All(lines, l => Assert.True(l.activeSelf));
			Assert.False(lane1.activeSelf || lane2.activeSelf || green2.activeSelf);
			Host.Run(2.1f);
			Assert.False(boat3.activeSelf);
			Assert.True(greenC.activeSelf);
			Assert.Equal("boat4", PlayerPrefs.GetString("selected_car"));
			Assert.Same(boat4, play.selectedCar);
			Assert.Same(boat4.transform, follow.target);

			// Painting the three lines hides GreenC and opens the parking. 3.1 s later the final
			// patch replaces the roller lanes and lines.
			foreach (GameObject line in lines)
				Touch(boat4, line);
			Host.Step();
			Assert.False(greenC.activeSelf);
			Assert.True(parking.activeSelf);
			Host.Run(3.1f);
			Assert.True(finalPatch.activeSelf);
			Assert.False(roller1.activeSelf || roller2.activeSelf || lines[0].activeSelf);
			// Touching an object named Parking starts the painter's detection.
			Touch(boat4, Make("Parking", typeof(BoxCollider)));
			Assert.True(boat4.GetComponent<Detection>().startDetection);
			Assert.Empty(Host.Errors);
		}
	
		[Fact]
		public void DiggingWaitsForTheDockTheLiftOutOfTheCheckBoxAndAFullBucket()
		{
			Load();
			// Out-of-order touches do nothing: sand before any dock, or docking at the truck dock
			// first.
			Touch(bucket, sand);
			Touch(excavator, dock2.gameObject);
			Host.Step();
			Assert.False(play.isDocked || leftBase.activeSelf);
			// Docked but with the bucket still in the check box, sand and bed touches are ignored.
			// Turning right for 30 frames does not reveal upBeam.
			Touch(excavator, dig.gameObject);
			Touch(bucket, sand);
			Touch(bucket, truckBed);
			Assert.Empty(sand.animation.played);
			Assert.False(buckSand.activeSelf || tsand.activeSelf);
			Press(rightBase, 30);
			Assert.False(upBeam.activeSelf);
		}

		[Fact]
		public void InLevelOneTheFilledTruckEndsTheLevelInsteadOfTakingOver()
		{
			Load(1);
			Dig();
			Touch(excavator, dock2.gameObject);
			Touch(bucket, truckBed);
			// In level 1 the game-over dialogue appears between 2.9 and 3.1 s after the bucket is
			// emptied. boat1 stays active and selected.
			Host.Run(2.9f);
			Assert.False(Level.GameOverDialogue.activeSelf);
			Host.Run(0.2f);
			Assert.True(Level.GameOverDialogue.activeSelf);
			Assert.True(boat1.activeSelf);
			Assert.Equal("boat1", PlayerPrefs.GetString("selected_car"));
		}

		[Theory]
		[InlineData(1, 0)]
		[InlineData(2, 1)]
		[InlineData(3, -1)]
		public void TipperRaisesThePacksTipperAfterFiveSecondsAndLowersItAfterTheClip(int pack, int child)
		{
			PlayerPrefs.SetInt("PackSelected", pack);
			GameObject body = Make("Tipper", typeof(Animation));
			Child(body, "T1", typeof(Animation));
			Child(body, "T2", typeof(Animation));
			Script<TipperScript>("Truck", t => t.Tipper = body);
			Animation clip = (child < 0 ? body.transform : body.transform.GetChild(child)).animation;
			// With a 2 s clip, Up starts between 4.9 and 5.1 s and Down follows 2 s later.
			clip["Up"].length = 2f;
			Host.Run(4.9f);
			Assert.Empty(clip.played);
			Host.Run(0.2f);
			Assert.Equal(new[] { "Up" }, clip.played);
			Host.Run(2f);
			Assert.Equal(new[] { "Up", "Down" }, clip.played);
		}
	
		GameObject Patch(string name, GameObject pile)
		{
			// Builds a road parent with an Animation and a patch child whose OnRoadPatchHit
			// shrinks the shared pile.
			GameObject patch = Child(Make("Road" + name, typeof(Animation)), name, typeof(BoxCollider));
			Host.Build(() => patch.AddComponent<OnRoadPatchHit>().sand = pile);
			return patch;
		}

		[Fact]
		public void OnLevelFourPatch2FillsOnlyAfterTheLastPatchAndEveryContactShrinksTheSandPile()
		{
			Load(4);
			GameObject pile = Make("Pile");
			GameObject patch2 = Patch("Patch2", pile), last = Patch("LastPatch", pile);
			// Eleven more patches, named Patch30 through Patch130 (3..13 times 10).
			GameObject[] others = Enumerable.Range(3, 11).Select(i => Patch("Patch" + i * 10, pile)).ToArray();
			Touch(boat2, patch1);
			lift.UpLiftButtonClicked();
			Host.Step();
			// Reaching Patch2 before the last patch plays Up but does not fill the road, and the
			// lift stays offered.
			Touch(boat2, patch2);
			lift.UpLiftButtonClicked();
			Host.Step();
			Assert.Empty(patch2.transform.parent.animation.played);
			Assert.True(upLift.activeSelf);
			lift.DownLiftButtonClicked();
			// DownLift records Down and then replays Up from the end of the clip at speed -0.5.
			Assert.Equal(new[] { "Up", "Up", "Down", "Up" }, tipper.animation.played);
			Assert.Equal(-0.5f, tipper.animation["Up"].speed);
			Assert.Equal(tipper.animation["Up"].length, tipper.animation["Up"].time);

			// The last patch fills at once. After it, Patch2 fills on Up and the lift is hidden.
			Touch(boat2, last);
			Assert.Equal(new[] { "FullRoadAnim" }, last.transform.parent.animation.played);
			lift.UpLiftButtonClicked();
			Host.Step();
			Assert.Equal(new[] { "FullRoadAnim" }, patch2.transform.parent.animation.played);
			Assert.False(upLift.activeSelf);

			// A second touch on a filled patch plays nothing, because its collider is disabled
			// after the first fill.
			Touch(boat2, others[0]);
			Touch(boat2, others[0]);
			Assert.Single(others[0].transform.parent.animation.played);
			Assert.False(others[0].GetComponent<BoxCollider>().enabled);
			foreach (GameObject patch in others.Skip(1))
				Touch(boat2, patch);
			// After all the patches the pile's y scale is between 0.08 and 0.1. One frame later it
			// is 0.
			Assert.InRange(pile.transform.localScale.y, 0.08f, 0.1f);
			Host.Step();
			Assert.Equal(0f, pile.transform.localScale.y);
		}

		[Fact]
		public void OnLevelSevenTheRollerFinishesTheRoadAndParksWithoutAPainter()
		{
			Load(7);
			ToTruck();
			Drive(boat2, lane1);
			Drive(boat2, lane2);
			Host.Run(2.1f);
			Drive(boat3, roller1);
			Drive(boat3, roller2);
			Host.Run(2.1f);
			// On level 7 the roller is marked done and opens the parking itself. The camera stays
			// on boat3 and no lines or GreenC appear.
			Assert.True(boat3.GetComponent<Detection>().TruckDone && parking.activeSelf);
			Assert.Same(boat3.transform, follow.target);
			Assert.False(lines[0].activeSelf || greenC.activeSelf);
		}

		[Theory]
		[InlineData(3)]
		[InlineData(5)]
		public void OnLevelsThreeAndFiveTheFilledLaneOneOpensTheParkingAndLaneTwoStaysHidden(int level)
		{
			Load(level);
			ToTruck();
			Drive(boat2, lane1);
			Host.Step(2);
			// On these levels lane 1 alone opens the parking, and lane 2 never appears.
			Assert.True(parking.activeSelf);
			Assert.False(lane2.activeSelf);
		}

		[Theory]
		[InlineData(typeof(RollerScript), 1, "Gray3")]
		[InlineData(typeof(RS1), 1, "Gray3")]
		[InlineData(typeof(RollerScript), 2, "Lane2RollerGray")]
		[InlineData(typeof(RS1), 2, "Lane2RollerGray")]
		[InlineData(typeof(RS2), 2, "Gray3")]
		[InlineData(typeof(RollerScrip2), 2, "Gray3")]
		public void RollerPieceReplacesTheSameNamedSandPieceOfItsLaneOnlyUnderTheRoller(Type script, int lane, string name)
		{
			GameObject[] sandLanes = { Make("Lane1SmallGray"), Make("Lane2SmallGray") };
			foreach (GameObject l in sandLanes)
				Child(l, name, typeof(MeshRenderer));
			GameObject piece = Make(name, typeof(MeshRenderer), typeof(BoxCollider), script);
			piece.GetComponent<MeshRenderer>().enabled = false;
			script.GetField("Lane1SmallGray").SetValue(piece.GetComponent(script), sandLanes[0]);
			script.GetField("Lane2SmallGray").SetValue(piece.GetComponent(script), sandLanes[1]);
			Touch(Make("boat2", typeof(BoxCollider)), piece);
			Assert.False(piece.GetComponent<MeshRenderer>().enabled);
			Touch(Make("boat3", typeof(BoxCollider)), piece);
			Assert.True(piece.GetComponent<MeshRenderer>().enabled);
			Assert.False(sandLanes[lane - 1].transform.Find(name).GetComponent<MeshRenderer>().enabled);
			// 2 - lane picks the other lane: index 1 for lane 1 and index 0 for lane 2. That
			// lane's piece stays shown.
			Assert.True(sandLanes[2 - lane].transform.Find(name).GetComponent<MeshRenderer>().enabled);
		}
	
		// Loads an objective level whose ObjScript hides the driving buttons behind the roller panel.
		static ObjScript Objective(int level)
		{
			ObjScript obj = null;
			Level.Load(level, () =>
			{
				obj = Make("Objective").AddComponent<ObjScript>();
				obj.RollerImageObj = Make("RollerImage");
				obj.RaceButton = Level.Gas; obj.BreakButton = Level.Break; obj.GearButton = Level.Gearlevel; obj.CameraButton = Level.CameraButton;
				// The objective's car is the third boat.
				obj.Car1 = Level.Boats[2];
			});
			Host.Step(2);
			return obj;
		}

		[Fact]
		public void ObjectivePanelHidesTheDrivingButtonsUntilItsOkStartsTheStage()
		{
			ObjScript obj = Objective(5);
			GameObject panel = obj.RollerImageObj;
			// Before OK, all four driving buttons are hidden.
			Assert.False(Level.Gas.activeSelf || Level.Break.activeSelf || Level.Gearlevel.activeSelf || Level.CameraButton.activeSelf);
			Level.Boats[0].GetComponent<Rotation>().enabled = false;
			// OK shows the buttons, hides the panel, sets the static isGameStart and enables
			// rotation and steering on the boats. Boat 1's rotation was disabled first so its
			// re-enabling shows.
			obj.ObjOK1R();
			Assert.True(Level.Gas.activeSelf && Level.Break.activeSelf && Level.Gearlevel.activeSelf && Level.CameraButton.activeSelf);
			Assert.False(panel.activeSelf);
			Assert.True(ObjScript.isGameStart);
			Assert.True(Level.Boats[2].GetComponent<Rotation>().enabled && Level.Boats[0].GetComponent<Rotation>().enabled);
			Assert.NotNull(Level.Boats[2].GetComponent<Rotation>().texture_steering);
		}

		[Fact]
		public void TheObjectivesOkLengthensTheLimitThatTheLevelEndsOn()
		{
			ObjScript obj = Objective(9);
			// 72 frames of 0.25 s put the clock at 18 s before OK.
			Host.Step(72, 0.25f);
			obj.ObjOK1R(); // at 18 s Level9's worst time 22 becomes 26: 104 s
			// 336 more quarter-second frames reach 102 s, where the display reads 00 : 01 and the
			// level still runs. Three more seconds end it.
			Host.Step(336, 0.25f);
			Assert.Equal("00 : 01", Level.NewTimeText.GetComponent<UnityEngine.UI.Text>().text);
			Assert.False(GamePlayScript.isGameOver);
			Host.Step(12, 0.25f);
			Assert.True(GamePlayScript.isGameOver);
		}

		[Fact]
		public void AVehicleChangeKeepsTheLevelClockRunning()
		{
			Load();
			// Runs 18 s and then switches from the excavator to the truck.
			Host.Step(72, 0.25f);
			ToTruck();
			Host.Run(3f);
			Assert.Same(boat2, play.selectedCar);
			// The elapsed time is the one that its Toggle counts toward time up, which runs with the HUD from the load.
			Assert.Equal((int)Time.timeSinceLevelLoad, UnityEngine.Object.FindObjectOfType<GameTimer>().GetElapsedTime());
		}

		[Fact]
		public void TruckStopsAfterASecondAndOnlyItsLevelsCubeEndsTheLevel()
		{
			// With Selected Level 2, only CubeLevelDest2 ends the level. The truck body turns
			// kinematic about a second after start.
			PlayerPrefs.SetInt("Selected Level", 2);
			Load(2);
			GameObject body = Child(boat2, "Hit", typeof(BoxCollider));
			Host.Build(() => body.AddComponent<TruckCollision>());
			Host.Run(1.1f);
			Assert.True(boat2.rigidbody.isKinematic);
			Touch(body, Make("CubeLevelDest1", typeof(BoxCollider)));
			Host.Run(2.1f);
			Assert.False(Level.GameOverDialogue.activeSelf);
			Touch(body, Make("CubeLevelDest2", typeof(BoxCollider)));
			Host.Run(2.1f);
			Assert.True(Level.GameOverDialogue.activeSelf);
		}

		[Fact]
		public void ClearingEveryFlowerPatchOfTheFarmEndsTheGrassLevel()
		{
			Load(1);
			GameObject farm = Make("farm 1 grass");
			GameObject[] flowers = { Child(Child(farm, "P1"), "floral04", typeof(BoxCollider)), Child(Child(farm, "P2"), "floral04", typeof(BoxCollider)) };
			GameObject mower = Child(boat2, "Mower", typeof(BoxCollider));
			Host.Build(() => mower.AddComponent<TruckCollsionGrass>());
			// After both flowers are touched the farm holds one child. A later contact ends the
			// level between 1.9 and 2.2 s.
			foreach (GameObject flower in flowers)
			{
				Touch(mower, flower);
				Host.Step();
			}
			Assert.Equal(1, farm.transform.childCount);
			Touch(mower, excavator);
			Host.Run(1.9f);
			Assert.False(Level.GameOverDialogue.activeSelf);
			Host.Run(0.3f);
			Assert.True(Level.GameOverDialogue.activeSelf);
		}

		[Fact]
		public void TruckDustRunsFromGray10ToGray5OnLaneOneAndBackOnLaneTwoAndOnlyTheTruckDumps()
		{
			GameObject dust = Make("Dust", typeof(MeshRenderer)), tip = Make("Tip", typeof(Animation)), truck = Make("boat2", typeof(BoxCollider));
			GameObject dump = Child(Make("Heap", typeof(MeshRenderer)), "B", typeof(BoxCollider));
			dump.transform.parent.GetComponent<MeshRenderer>().enabled = dust.GetComponent<MeshRenderer>().enabled = false;
			GameObject[] pieces = new GameObject[4];
			Host.Build(() =>
			{
				dump.AddComponent<SandDumpScript>();
				for (int i = 0; i < 4; i++)
				{
					// i / 2 + 1 gives lanes 1, 1, 2, 2, and i % 3 == 0 names pieces 0 and 3
					// Gray10. The touch order is therefore lane 1 Gray10, Gray5, then lane 2
					// Gray5, Gray10.
					pieces[i] = Child(Make("Lane" + (i / 2 + 1) + "SmallGray"), i % 3 == 0 ? "Gray10" : "Gray5", typeof(MeshRenderer), typeof(BoxCollider));
					pieces[i].GetComponent<MeshRenderer>().enabled = false;
					SandDrop drop = pieces[i].AddComponent<SandDrop>();
					drop.Dust = dust;
					drop.boat2Tipper = tip;
				}
			});
			// Dust switches on at each lane's first piece and off at its last. Over the run the
			// tipper plays Down twice.
			bool[] dustAfter = { true, false, true, false };
			for (int i = 0; i < 4; i++)
			{
				Touch(truck, pieces[i]);
				Assert.True(pieces[i].GetComponent<MeshRenderer>().enabled);
				Assert.Equal(dustAfter[i], dust.GetComponent<MeshRenderer>().enabled);
			}
			Assert.Equal(new[] { "Down", "Down" }, tip.animation.played);
			// A touch from boat3 leaves the heap hidden. A touch from the truck shows it.
			Touch(Make("boat3", typeof(BoxCollider)), dump);
			Assert.False(dump.transform.parent.GetComponent<MeshRenderer>().enabled);
			Touch(truck, dump);
			Assert.True(dump.transform.parent.GetComponent<MeshRenderer>().enabled);
		}
	
		[Fact]
		public void OnAndroidTheBaseTurnsWhileItsButtonIsTouched()
		{
			Host.Platform = RuntimePlatform.Android;
			Load();
			Touch(excavator, dig.gameObject);
			Host.Step();
			Vector3 p = hud.WorldToScreenPoint(leftBase.transform.position);
			// With the platform set to Android, touches replace the mouse. Began and Stationary
			// keep the base turning left and Ended stops it.
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Ended })
			{
				Host.SetTouches(new UnityEngine.Touch { position = p, phase = phase });
				Host.Step(10);
				Assert.Equal(phase != TouchPhase.Ended, dig.isRotateLeft);
			}
			Assert.True(upBeam.activeSelf);
			Assert.InRange(baseObj.transform.localEulerAngles.y, 340f, 359f);
		}
	
		[Fact]
		public void RO6OpensRollerLaneTwoAfterLaneOneAndTheParkingAfterBoth()
		{
			GameObject[] rolled = { Lane("R1", typeof(MeshFilter), true), Lane("R2", typeof(MeshFilter), false) };
			GameObject green = Make("Green2"), park = Make("ParkingArea"), sand1 = Make("L1");
			green.SetActive(false);
			park.SetActive(false);
			Script<RO6>("RO6", r =>
			{
				r.Green2 = green; r.ParkingArea = park; r.Lane1SmallGray = sand1; r.Lane2SmallGray = Make("L2"); r.Lane2RollerGray = rolled[1];
				// Maps i = 1..20 to R1G1..R2G10. For example, i = 13 gives (13 + 9) / 10 = 2 and
				// (12 % 10) + 1 = 3, so R2G3 gets rolled[1]'s third child.
				for (int i = 1; i <= 20; i++)
					typeof(RO6).GetField("R" + (i + 9) / 10 + "G" + ((i - 1) % 10 + 1)).SetValue(r, rolled[(i - 1) / 10].transform.GetChild((i - 1) % 10).gameObject);
			});
			// Showing every piece of roller lane 1 shows Green2. Showing lane 2 then opens the
			// parking and hides sand lane 1.
			for (int l = 0; l < 2; l++)
			{
				foreach (MeshRenderer m in rolled[l].GetComponentsInChildren<MeshRenderer>())
					m.enabled = true;
				Host.Step();
				Assert.Equal(l == 0, green.activeSelf);
				Assert.Equal(l == 1, park.activeSelf);
			}
			Assert.True(rolled[1].activeSelf);
			Assert.False(sand1.activeSelf);
		}
	}
}
