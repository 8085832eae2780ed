/*
 * Pause button that asks the game UI controller on the root object to pause the game.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    public PauseMenuController pauseMenuController;

    public GameUIController _gameUIController;

    // Use this for initialization

    void Awake()
    {
        // Replaces any inspector value with the root's controller at Awake, so the button must sit
        // under that root.
        _gameUIController = transform.root.GetComponent<GameUIController>();
    }
    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {
        Debug.Log("Pause OnClick~~~~~~~!!!");
        _gameUIController.pauseGame();
    }
}
