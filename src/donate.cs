/*
 * Donation screen. Each amount button asks IAPManager.Instance to buy the matching product, and
 * the back button or Escape returns to the menu scene. IAPManager calls changeText after a
 * purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class donate : MonoBehaviour
{
    public Button backB;
    public Button paypal;
    public Button d1;
    public Button d2;
    public Button d5;
    public Button d10;
    public Button d20;
    public Button d100;
    public Text t1;
    public Text t2;
    // Use this for initialization
    void Start()
    {
        backB.onClick.AddListener(() => {

            SceneManager.LoadScene("menu");


        });

        // These literal IDs must equal the IAPManager product fields, which default to the same
        // strings. If they differ, BuyProductID only logs "product not found".
        d1.onClick.AddListener(() => {

            IAPManager.Instance.BuyProductID("d1");


        });

        d2.onClick.AddListener(() => {

            IAPManager.Instance.BuyProductID("d2");


        });

        d5.onClick.AddListener(() => {

            IAPManager.Instance.BuyProductID("d5");


        });

        d10.onClick.AddListener(() => {

            IAPManager.Instance.BuyProductID("d10");


        });

        d20.onClick.AddListener(() => {

            IAPManager.Instance.BuyProductID("d20");


        });

        d100.onClick.AddListener(() => {

            IAPManager.Instance.BuyProductID("d100");


        });
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.LoadScene("menu");
        }

    }

    /// <summary>
    /// Reached from IAPManager.ProcessPurchase through Camera.main, so this component must sit on
    /// the main camera. It swaps the visible text from t1 to t2, and nothing here swaps it back.
    /// </summary>
    public void changeText()
    {
        t1.gameObject.SetActive(false);
        t2.gameObject.SetActive(true);
    }
}
