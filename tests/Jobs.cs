/*
 * Each test drives a screen through Player or calls IAPManager.Instance directly, then checks the
 * console lines captured in log and whether the t1 and t2 objects are active. The constructor runs
 * before every test and clears IAPManager's non-public statics and Paid.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests, which share the console and the statics, do not run in parallel.
public class Jobs
{
  readonly StringWriter log = new StringWriter();

  public Jobs()
  {
    // Every non-public static field of IAPManager is set to null, so nothing cached by an earlier
    // test carries into this one.
    foreach (FieldInfo field in typeof(IAPManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
    {
      field.SetValue(null, null);
    }
    UnityPurchasing.Paid = false;
    Console.SetOut(log);
  }

  /// <summary>
  /// Output ends with a newline, so the last element is empty and Lines()[^2] is the last line
  /// logged.
  /// </summary>
  string[] Lines() => log.ToString().Split(Environment.NewLine);

  [Theory]
  [InlineData("about", "backB")]
  [InlineData("about", "Escape")]
  [InlineData("donate", "backB")]
  [InlineData("donate", "Escape")]
  public void BackAndEscapeLoadTheMenu(string scene, string line)
  {
    Player.Load(scene);
    Player.Step(line);
    Assert.Contains("loaded scene menu", Lines());
  }

  [Fact]
  public void UnpaidDonationFailsAndKeepsTheThanksHidden()
  {
    var screen = (donate)Player.Load("donate");
    Player.Step("d5");
    Assert.Contains("OnPurchaseFailed: FAIL. Product: 'd5', PurchaseFailureReason: PaymentDeclined", Lines());
    Assert.False(screen.t2.gameObject.activeSelf);
  }

  [Theory]
  [InlineData("d1")]
  [InlineData("d2")]
  [InlineData("d5")]
  [InlineData("d10")]
  [InlineData("d20")]
  [InlineData("d100")]
  public void PaidDonationShowsTheThanks(string button)
  {
    var screen = (donate)Player.Load("donate");
    // Paid is set after Load because only InitiatePurchase reads it, not Initialize.
    UnityPurchasing.Paid = true;
    Player.Step(button);
    Assert.Contains(button + " purchased", Lines());
    Assert.False(screen.t1.gameObject.activeSelf);
    Assert.True(screen.t2.gameObject.activeSelf);
  }

  [Fact]
  public void BuyingNeedsAnInitializedStoreAndAKnownProduct()
  {
    // Emptying the scene first means Instance cannot find an IAPManager left by an earlier load.
    SceneManager.LoadScene("menu");
    IAPManager.Instance.OnInitializeFailed(default);
    IAPManager.Instance.BuyProductID("d5");
    Assert.Equal("buy failed. not initialized.", Lines()[^2]);
    Player.Load("donate");
    // Loading twice runs Start twice, yet the assertion below expects exactly one OnInitialized
    // line.
    Player.Load("donate");
    IAPManager.Instance.BuyProductID("d3");
    Assert.Equal("product not found", Lines()[^2]);
    Assert.Single(Lines(), "OnInitialized");
  }

  [Fact]
  public void UnrecognizedPurchaseIsStillComplete()
  {
    Player.Load("about");
    // The id d3 was never added to the catalog.
    var args = new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = "d3" } } };
    Assert.Equal(PurchaseProcessingResult.Complete, IAPManager.Instance.ProcessPurchase(args));
    Assert.Equal("unrecognized product", Lines()[^2]);
  }
}
