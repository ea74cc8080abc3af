// The tests' side of the host: every test starts from a new run (no objects, prefs, records or SDK state).
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public abstract class Play : IDisposable
	{
		protected Play()
		{
			Host.Reset();
			Host.Echo = false;
			SelteMex.MelrovikAds.Reset();
			OnePF.OpenIAB.Reset();
			ChartboostSDK.CBExternal.Reset();
			FlurryAgent.Reset();
			UnityEngine.Advertisements.Advertisement.Reset();
			GameConstants.wasInGamePlay = false;
		}

		public void Dispose() { Host.Reset(); }

		/// <summary>A scene object with the given components.</summary>
		protected static GameObject Make(string name, params Type[] components)
		{
			return new GameObject(name, components);
		}

		/// <summary>Adds a script to a new object inside a scene build, so that it awakes once its fields are set.</summary>
		protected static T Script<T>(string name, Action<T> setup) where T : Component
		{
			T script = null;
			Host.Build(() =>
			{
				script = new GameObject(name).AddComponent<T>();
				setup?.Invoke(script);
			});
			return script;
		}
	}
}
