/*
 * Shows exactly one of three level result markers. Good and Excellent show their own marker. Every
 * other state, including Unfinished and Count, falls to Finished, so an unfinished level looks the
 * same as a finished one.
 */
using UnityEngine;

public class StarManager : MonoBehaviour
{
    public GameObject Finished;

    public GameObject Good;

    public GameObject Excellent;


    public void ShowLevelState(Enums.LevelState levelState)
    {
        switch (levelState)
        {
            case Enums.LevelState.Good:
                Good.SetActive(true);
                Finished.SetActive(false);
                Excellent.SetActive(false);
                break;

            case Enums.LevelState.Excellent:
                Excellent.SetActive(true);
                Finished.SetActive(false);
                Good.SetActive(false);
                break;

                default:
                Finished.SetActive(true);
                Good.SetActive(false);
                Excellent.SetActive(false);
                break;
        }
    }
}
