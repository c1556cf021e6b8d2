/*
 * Loading screen that shows one randomly picked stat and fills a bar as the game manager's chosen
 * scene loads asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{

    public Image fillerImage;
    public Text FootballStatsText;
    public string[] stats;
    void Start()
    {

        fillerImage.fillAmount = 0;
        StartCoroutine(LoadYourAsyncScene());
        // Random.Range with int arguments excludes the upper bound, so indices 0 to stats.Length -
        // 1 can be picked; an empty array fails here.
        FootballStatsText.text = stats[Random.Range(0, stats.Length)];

    }
    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(GameManager.instance.SceneToLoad);
        while (!asyncLoad.isDone)
        {
            // Progress is read once per frame and falls in 0 to 1, the same range as fillAmount.
            fillerImage.fillAmount = asyncLoad.progress;
            Debug.Log(asyncLoad.progress);
            yield return null;
        }
    }

}
