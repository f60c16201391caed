using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void GrenadeStoreSellsTheBundlesAndDeclinesWhenCoinsFallShort()
    {
        Load("Menu");
        PlayerPrefs.SetInt("totalCoins", 75000);
        var store = Find<menuScript>().storeCanvas;
        Find<menuScript>().OnShopDown();
        Host.Frame();
        var shop = store.GetComponent<storeManager>();

        shop.onGrenadeDown1();
        Host.Frame();
        shop.onGrenadeDown2();
        Host.Frame();
        shop.onGrenadeDown3();
        Host.Frame();
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(8, PlayerPrefs.GetInt("totalGrenade"));
        Assert.Equal("1000", shop.coinText.text);

        shop.onGrenadeDown1();
        Host.Frame();
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(8, PlayerPrefs.GetInt("totalGrenade"));
        Assert.Equal(new[] { "button", "buy", "buy", "buy", "decline" }, Heard());
    }
}
