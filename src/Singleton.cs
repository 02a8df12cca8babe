/*
 * Gives lazy access to the GameInformation component. The first call finds one in the scene or
 * creates a persistent "GameManager" object holding it; later calls reuse the cached reference.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    private static GameInformation instance;

    public static GameInformation Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<GameInformation>();

                if (instance == null)
                {
                    GameObject gameManager = new GameObject("GameManager");
                    instance = gameManager.AddComponent<GameInformation>();
                    DontDestroyOnLoad(instance);
                    Debug.Log("Singleton created!");
                }
            }

            return instance;
        }
    }
}
