/*
 * Shrinks a bar once per second across the level's time limit and opens the fail dialog when it
 * runs out. Start refreshes the level data and derives the step size; StartTimer must be called to
 * begin.
 */
using UnityEngine;
using System.Collections;

public class LevelTimerScript : MonoBehaviour {

    public Transform bar;
    private float timeOfLevel;
    private float decValue;
    public GameObject gameFailDialog;
	// Use this for initialization
	void Start () {
        new LevelSelectionScript().GetLevelData();
        timeOfLevel = PlayerPrefs.GetInt("Level Time",300);

        // A bar width of 1 over 200 s gives a step of 0.005 per tick.
        decValue = bar.transform.localScale.x / timeOfLevel;
		GameConstants.wasInGamePlay = true;
        print("vnsk;dnv   "+timeOfLevel);
	}
	
    public void StartTimer()
    {
        StartCoroutine(DecTimer(1));
    }

    IEnumerator DecTimer(float delay)
    {
        yield return new WaitForSeconds(delay);

        bar.localScale = new Vector3(bar.localScale.x - decValue, bar.localScale.y, bar.localScale.z);
       
        if (bar.localScale.x >decValue)
        {
            StartCoroutine(DecTimer(1));
        }
        else
        {
            gameFailDialog.SetActive(true);
        }
    }

}
