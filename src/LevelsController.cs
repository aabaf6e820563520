/*
 * Collects an ILevelItem from each level object and initializes every one of them.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour
{
    private static LevelsController _levelsController;

    /// <summary>
    /// Awake needs Consts.levelCount objects here, each with an ILevelItem component. After that
    /// the array is cleared, so only levelItems can be used.
    /// </summary>
    public GameObject[] levels = new GameObject [Consts.levelCount];

    private ILevelItem[] levelItems = new ILevelItem [Consts.levelCount];

    public void Initialize()
    {
        for (int i = 0; i < levelItems.Length; i++) {
            levelItems[i].Initialize();
        }
    }

    void Awake()
    {
        _levelsController = this;

        for (int i = 0; i < Consts.levelCount; i++) {
            levelItems[i] = levels[i].GetComponent<ILevelItem>();
        }
        levels = null;

        Initialize();
    }

    void OnDestroy()
    {
        if (_levelsController != null) {
            _levelsController = null;
        }
    }


}
