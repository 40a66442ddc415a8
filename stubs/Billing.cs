// Stand-in for the mobile billing and game-service plug-in (UM_, SA_ and UnionAssets.FLE types):
// a store that connects and answers every purchase unpaid, a game service that is never signed
// in, and the share and native message calls, which print what they were given. Only a test's own
// call may make a purchase answer paid or the service signed in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public string name;
		public object data;
	}
}

public class SA_Singleton<T> where T : new()
{
	static T s_Instance;
	public static T instance { get { return s_Instance == null ? s_Instance = new T() : s_Instance; } }
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
	/// <summary>Set only by a test's own call: purchases then answer paid.</summary>
	public bool TestAnswersPaid;
	readonly List<(string name, Action<UnionAssets.FLE.CEvent> handler)> m_Listeners = new List<(string, Action<UnionAssets.FLE.CEvent>)>();

	public void addEventListener(string name, Action<UnionAssets.FLE.CEvent> handler) { m_Listeners.Add((name, handler)); }

	void Dispatch(string name, object data)
	{
		foreach (var l in m_Listeners.ToArray())
			// Listeners of destroyed behaviours (an earlier scene's) are passed over.
			if (l.name == name && !(l.handler.Target is UnityEngine.Object o && o == null))
				l.handler(new UnionAssets.FLE.CEvent { name = name, data = data });
	}

	public void Init()
	{
		var result = new UM_BillingConnectionResult { isSuccess = true };
		Dispatch("on_billing_connect_finished", result);
		OnBillingConnectFinishedAction?.Invoke(result);
	}

	public void Purchase(string productId)
	{
		var result = new UM_PurchaseResult { isSuccess = TestAnswersPaid, product = new UM_InAppProduct { id = productId } };
		Dispatch("on_purchase_flow_finished", result);
		OnPurchaseFlowFinishedAction?.Invoke(result);
	}
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	/// <summary>Never signed in, unless a test's own call sets it.</summary>
	public UM_ConnectionState ConnectionSate = UM_ConnectionState.DISCONNECTED;
	public void ShowLeaderBoardsUI() { Console.WriteLine("Leaderboard shown"); }
}

public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message) { Console.WriteLine("Message: " + title + " / " + message); }
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Console.WriteLine("Share: " + caption + " / " + message + " (" + texture.width + "x" + texture.height + ")");
	}
}
