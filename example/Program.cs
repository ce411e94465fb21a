using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the host's part for scene 0 (the splash) and no more. It builds the objects
/// that the scene holds and the code looks up, runs frames, delivers the splash animation's event
/// when "AnimateSplash" plays, and prints what came of it.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Host.Reset();
		Animator splash = null;
		Host.Build(() =>
		{
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			root.AddComponent<UIRootScene0>();
			GameObject splashObject = new GameObject("Splash");
			splash = splashObject.AddComponent<Animator>();
			splashObject.AddComponent<Splash>();
		});

		for (int frame = 0; frame < 600 && Application.loadedLevel == 0; frame++)
		{
			Host.Step();
			if (splash != null && splash.GetCurrentAnimatorStateInfo(0).IsName("AnimateSplash"))
			{
				splash.gameObject.SendMessage("finishFadeOut");
				splash = null;
			}
		}

		ManagerPayment payments = SingletonGameObject<ManagerPayment>.Instance;
		Console.WriteLine("segment: " + AnalyticsManager_old.GetInstance().GetSegment());
		Console.WriteLine("catalogue from: " + (string.IsNullOrEmpty(Host.RemoteRoot) ? "the bundled file (offline)" : Host.RemoteRoot));
		if (payments.paymentsParsed != null)
			foreach (Payment p in payments.paymentsParsed.Values)
				Console.WriteLine("  " + p.id + " -> " + p.bundleId);
		Console.WriteLine("bundle ids: " + string.Join(", ", payments.bundlesID ?? new System.Collections.Generic.List<string>()));
		Console.WriteLine("level loaded: " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
		foreach (Exception e in Host.Exceptions) Console.WriteLine("error: " + e.Message);
		return Application.loadedLevel == 1 ? 0 : 1;
	}
}
