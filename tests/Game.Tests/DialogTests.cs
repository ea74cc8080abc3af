/*
 * Checks each IMGUI dialog by hanging its OnGUI on a throwaway MonoBehaviour, showing it, and
 * clicking its drawn buttons one at a time. Open builds the dialog and records every event it
 * raises into one shared list. It returns the dialog's show, hide and draw, with the expected
 * event names in draw order. The theory pairs the i-th Button rect drawn with the i-th name. A
 * second test reads which star textures the game-over dialog draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DialogTests : Play
	{
		// The dialogs are no MonoBehaviours: their owner's OnGUI calls theirs, as GamePlayScript and the selection scenes do.
		class Owner : MonoBehaviour
		{
			/// <summary>
			/// Set in the Script callback; OnGUI runs whatever dialog draw it holds on each GUI
			/// pass.
			/// </summary>
			public Action draw;
			void OnGUI() { draw(); }
		}

		// Makes a dialog whose events are recorded in raised; gives its show, hide and draw, and the event each of its
		// buttons raises, in the order they are drawn.
		static (Action show, Action hide, Action draw, string[] buttons) Open(string dialog, List<string> raised)
		{
			// The names in each returned array must follow the order its buttons are drawn, since
			// the test clicks the i-th drawn Button and expects the i-th name.
			switch (dialog)
			{
				case "GamePauseDialog":
				{
					var d = new GamePauseDialog();
					d.Button_MainMenu_OnClick += () => raised.Add("MainMenu");
					d.Button_Restart_OnClick += () => raised.Add("Restart");
					d.Button_Resume_OnClick += () => raised.Add("Resume");
					return (d.Show, d.Hide, d.OnGUI, new[] { "MainMenu", "Restart", "Resume" });
				}
				case "ConfirmationExitDialog":
				{
					var d = new ConfirmationExitDialog();
					d.Exit_Button_Yes_OnClick += () => raised.Add("Yes");
					d.Exit_Button_No_OnClick += () => raised.Add("No");
					return (d.Show, d.Hide, d.OnGUI, new[] { "Yes", "No" });
				}
				case "ConfirmationRestartDialog":
				{
					var d = new ConfirmationRestartDialog();
					d.Restart_Button_Yes_OnClick += () => raised.Add("Yes");
					d.Restart_Button_No_OnClick += () => raised.Add("No");
					return (d.Show, d.Hide, d.OnGUI, new[] { "Yes", "No" });
				}
				case "RateUsDialog":
				{
					var d = new RateUsDialog();
					d.RateUs_Button_Sure_OnClick += () => raised.Add("Sure");
					d.RateUs_Button_Later_OnClick += () => raised.Add("Later");
					return (d.Show, d.Hide, d.OnGUI, new[] { "Sure", "Later" });
				}
				case "LevelLockedDialog":
				{
					var d = new LevelLockedDialog();
					// The name records whether the dialog was still shown when the event fired;
					// the expected "Click, hidden" means its click hides it before raising.
					d.sound_click += () => raised.Add(d.isShown ? "Click" : "Click, hidden");
					return (d.Show, d.Hide, d.OnGUI, new[] { "Click, hidden" });
				}
				case "GameOverDialog crash":
				case "GameOverDialog complete":
				{
					var d = new GameOverDialog();
					d.Button_MainMenu_OnClick += () => raised.Add("MainMenu");
					d.Button_Restart_OnClick += () => raised.Add("Restart");
					d.Button_Next_OnClick += () => raised.Add("Next");
					d.Leader_board += () => raised.Add("LeaderBoard");
					// Show's first argument picks the layout here: 0 draws three buttons with no
					// Next, 1 draws four with Next second.
					bool crash = dialog.EndsWith("crash");
					return (() => d.Show(crash ? 0 : 1, 3), d.Hide, d.OnGUI,
						crash ? new[] { "MainMenu", "Restart", "LeaderBoard" } : new[] { "MainMenu", "Next", "Restart", "LeaderBoard" });
				}
				case "NoCoinsDialog":
				{
					var d = new NoCoinsDialog();
					d.NoCoins_Button_Morecoins_OnClick += () => raised.Add("MoreCoins");
					d.NoCoins_Button_Later_OnClick += () => raised.Add("Later");
					return (d.Show, d.Hide, d.OnGUI, new[] { "MoreCoins", "Later" });
				}
				case "NotEnoughCashDialog":
				{
					var d = new NotEnoughCashDialog();
					d.NoCash_Button_Ok_OnClick += () => raised.Add(d.isShown ? "Ok" : "Ok, hidden");
					return (d.Show, d.Hide, d.OnGUI, new[] { "Ok, hidden" });
				}
				case "NotEnoughCoinsDialog":
				{
					// It has no event: its Ok only hides it.
					var d = new NotEnoughCoinsDialog();
					// With no event to hook, the wrapper reports a click as the first draw after
					// which isShown is false; it adds "hidden" on every draw while hidden, which
					// is why raised is cleared just before each click.
					return (d.Show, d.Hide, () => { d.OnGUI(); if (!d.isShown) raised.Add("hidden"); }, new[] { "hidden" });
				}
				case "UnlockCarDialog":
				{
					var d = new UnlockCarDialog();
					d.UnlockCar_Yes_OnClick += () => raised.Add("Yes");
					d.UnlockCar_No_OnClick += () => raised.Add("No");
					return (d.Show, d.Hide, d.OnGUI, new[] { "Yes", "No" });
				}
				case "control_help":
				{
					var d = new control_help();
					d.button_k += () => raised.Add("Ok");
					return (d.showed, d.notshow, d.OnGUI, new[] { "Ok" });
				}
				// Among the theory's data only "licence" reaches this case.
				default:
				{
					var d = new licence();
					d.On_Ok_Click += () => raised.Add("Ok");
					return (d.show, d.hide, d.OnGUI, new[] { "Ok" });
				}
			}
		}

		[Theory]
		[InlineData("GamePauseDialog")]
		[InlineData("ConfirmationExitDialog")]
		[InlineData("ConfirmationRestartDialog")]
		[InlineData("RateUsDialog")]
		[InlineData("LevelLockedDialog")]
		[InlineData("GameOverDialog crash")]
		[InlineData("GameOverDialog complete")]
		[InlineData("NoCoinsDialog")]
		[InlineData("NotEnoughCashDialog")]
		[InlineData("NotEnoughCoinsDialog")]
		[InlineData("UnlockCarDialog")]
		[InlineData("control_help")]
		[InlineData("licence")]
		public void ShownDialogDrawsItsButtonsAndEachClickRaisesItsEventHiddenItDrawsNothing(string dialog)
		{
			var raised = new List<string>();
			var d = Open(dialog, raised);
			Script<Owner>("Owner", o => o.draw = d.draw);
			// One step with the dialog never shown must draw nothing.
			Host.Step();
			Assert.Empty(Host.Drawn);

			for (int i = 0; i < d.buttons.Length; i++)
			{
				// Shown again on every pass, since a click may have hidden it.
				d.show();
				Host.Step();
				Assert.Contains(Host.Drawn, g => g.kind == "Texture");
				Assert.DoesNotContain(Host.Drawn, g => g.kind == "Texture" && (g.texture == null || g.rect.width == 0f));
				Rect[] buttons = Host.Drawn.Where(g => g.kind == "Button").Select(g => g.rect).ToArray();
				// Equal counts make the index into buttons line up with the expected names.
				Assert.Equal(d.buttons.Length, buttons.Length);
				// Drops events from earlier passes and earlier draws, so only this click's event
				// remains.
				raised.Clear();
				// Near the bottom edge: with the stand-in's 128-px skins some buttons overlap the next, and the one
				// drawn first takes the click.
				Host.ClickGUI(new Rect(buttons[i].x, buttons[i].yMax - 2f, buttons[i].width, 2f));
				Assert.Equal(new[] { d.buttons[i] }, raised);
			}

			// After hide, one step must draw nothing, and the host must log no errors across the
			// whole run.
			d.hide();
			Host.Step();
			Assert.Empty(Host.Drawn);
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void GameOverDialogDrawsAsManyFullStarsAsTheLevelEarned()
		{
			var d = new GameOverDialog();
			Script<Owner>("Owner", o => o.draw = d.OnGUI);
			// With Show(1, 1) the three star slots draw, in order, one texture_star1 then two
			// texture_star2.
			d.Show(1, 1);
			Host.Step();
			Assert.Equal(new[] { "texture_star1", "texture_star2", "texture_star2" },
				Host.Drawn.Where(g => g.kind == "Texture" && g.texture.name.StartsWith("texture_star")).Select(g => g.texture.name));
		}
	}
}
