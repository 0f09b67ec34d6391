using UnityEngine;
using Xunit;

// What the store's answers do to the game, through EventListenerScript. Billing answers unpaid, so
// only the test itself raises a success.
public class BillingTests
{
	[Fact]
	public void ItemsAreGrantedOnlyWhenTheStoreReportsThePurchase()
	{
		TestEnv.Fresh();
		new GameObject("EventListener").AddComponent<EventListenerScript>();
		Engine.Frames(1);
		int iBlitTime = GameManager.instance.BlitTime;
		GoogleIAB.purchaseProduct("bullettime20");
		Engine.Frames(2);
		Assert.Equal(iBlitTime, GameManager.instance.BlitTime);

		// A consumable counts once the store reports it consumed.
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "bullettime20" });
		Assert.Equal(iBlitTime, GameManager.instance.BlitTime);
		GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = "bullettime20" });
		Assert.Equal(iBlitTime + 20, GameManager.instance.BlitTime);

		// A lasting item is bought and equipped at once.
		Assert.False(GameManager.instance.GetIdItem("ironbullet").Purchased);
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "ironbullet" });
		Assert.True(GameManager.instance.GetIdItem("ironbullet").Purchased);
		Assert.True(GameManager.instance.GetIdItem("ironbullet").Equip);

		// The quit alert's yes button ends the game.
		EtceteraAndroidManager.alertButtonClickedEvent(Language.Get("popup_quityes"));
		Assert.True(Engine.s_bQuit);
		Assert.Empty(Engine.s_listException);
	}
}
