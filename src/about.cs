using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class about : MonoBehaviour
{
    public Button backB;

    // Use this for initialization
    void Start()
    {
        backB.onClick.AddListener(() => {

            SceneManager.LoadScene("menu");


        });
    }

    // Update is called once per frame
    void Update()
    {

        // Escape is also the Android back key; GetKeyUp fires once per release, so the menu loads
        // only once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.LoadScene("menu");
        }

    }
}
