/*
 * Sets up one level toggle from its label. The label number minus one becomes the zero-based level
 * id. The saved state of that level picks which of the four markers to show. The toggle is locked
 * for any level beyond one past SafeLastLevel, and switching an open toggle on selects that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour, ILevelItem
{
    public int LevelId
    {
        get { return _levelId; }
        private set { _levelId = value; }
    }

    public void Initialize()
    {
        LevelId = int.Parse(levelLable.text);
        LevelId = LevelId-1;
        // Label 3 gives id 2 and the key LEVEL_2.
        _levelKey = Consts.levelSufix + LevelId;

        _levelState = ApplicationController.GetLevelState(_levelKey);

        // The enum value, 0 to 3, is the index, so Count would fall outside the four entries.
        levelsState[(int)_levelState].SetActive(true);

        // With SafeLastLevel 1, ids up to 2 are open and id 3 is locked.
        if (ApplicationController.SafeLastLevel + 1 < LevelId)
        {
            activeButton.interactable = false;
        }
        else
        {
            activeButton.interactable = true;
            activeButton.onValueChanged.AddListener((g) =>
            {
                onValueChangedHandler();
            });
        }
       

    }

    public Toggle activeButton;
    public Text levelLable;

    private int _levelId;
    private Enums.LevelState _levelState;
    private string _levelKey;

    public GameObject[] levelsState = new GameObject[4];

    public void onValueChangedHandler()
    {
        if (activeButton.isOn)
        {
            ApplicationController.Level = LevelId;
            print("Set level "+ApplicationController.Level);
        }
    }
}
