using UnityEngine;

public class ExplodeButton : MonoBehaviour {
    public void FindAndExplodePlayer()
    {
        Game game = FindObjectOfType<Game>();

        if(game == null)
        {
            return;
        }

        // Only while a game is running and time is not paused are Player-tagged objects exploded,
        // each counting as one reset.
        if (game.gameIsRunning && Time.timeScale > 0)
        {
            ExplosionController[] explosionControllers = FindObjectsOfType<ExplosionController>();

            foreach (ExplosionController explosionController in explosionControllers)
            {
                if (explosionController.tag == "Player")
                {
                    explosionController.Explode();
                    game.resets++;
                }
            }
        }

    }
}
