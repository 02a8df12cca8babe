using UnityEngine;

public class ExplodeButton : MonoBehaviour {
    public void FindAndExplodePlayer()
    {
        Game meat = FindObjectOfType<Game>();

        if(meat == null)
        {
            return;
        }

        // Only while a game is running are Player-tagged objects exploded, each counting as one
        // reset.
        if (meat.gameIsRunning)
        {
            ExplosionController[] explosionControllers = FindObjectsOfType<ExplosionController>();

            foreach (ExplosionController explosionController in explosionControllers)
            {
                if (explosionController.tag == "Player")
                {
                    explosionController.Explode();
                    meat.resets++;
                }
            }
        }

    }
}
