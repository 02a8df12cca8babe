using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Syrolin;

/// <summary>
/// Displays a countdown for the time remaining
/// </summary>
public class TimeLeftDisplay : MonoBehaviour
{
    /// <summary>
    /// The current time
    /// </summary>
    private float newTime;

    /// <summary>
    /// The old time left
    /// </summary>
    private int oldTimeLeft;

    /// <summary>
    /// Time left
    /// </summary>
    private int timeLeft;

    /// <summary>
    /// The text object which is actually displaying the time
    /// </summary>
    [SerializeField]
    private Text textDisplay;

    /// <summary>
    /// The bomb background
    /// </summary>
    [SerializeField]
    private Image textBackground;

    /// <summary>
    /// Animator
    /// </summary>
    private Animator animator;

    /// <summary>
    /// The animation tick identifier
    /// </summary>
    private readonly int animationTickId = Animator.StringToHash("tick");

    /// <summary>
    /// The animation open identifier
    /// </summary>
    private readonly int animationOpenId = Animator.StringToHash("open");

    /// <summary>
    /// The goal of the current level
    /// </summary>
    private float timeBombGoal;

    /// <summary>
    /// The player you want to display next to
    /// </summary>
    private Transform targetPlayer;

    /// <summary>
    /// The game instance
    /// </summary>
    private Game game;

    /// <summary>
    /// The start function
    /// </summary>
    private void Start()
    {
        game = Game.instance;
        // The animator lives on the background image, not on this object, so the open and tick
        // parameters are set there.
        animator = textBackground.GetComponent<Animator>();
        CalculateGoal();
        // Runs once before the first Update, with timeLeft still zero, so the display starts
        // closed.
        UpdateTime();
        StartCoroutine(FindPlayer());
    }

    /// <summary>
    /// Calculates the goal.
    /// </summary>
    private void CalculateGoal()
    {
        timeBombGoal = game.TimeBombGoal;
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
        // When the game is not playing, elapsed time counts as zero, so timeLeft falls back to the
        // full goal.
        if (game.Playing)
        {
            newTime = game.time;
        }
        else
        {
            newTime = 0;
        }

        // Rounds up so a whole second shows until it fully elapses, e.g. a goal of 10 and a time
        // of 7.2 gives 3.
        timeLeft = Mathf.CeilToInt(timeBombGoal - newTime);

        // The tick trigger fires only when the whole-second value changes, not every frame.
        if (oldTimeLeft != timeLeft)
        {
            UpdateTime();
        }

        oldTimeLeft = timeLeft;
    }

    /// <summary>
    /// Updates time left
    /// </summary>
    private void UpdateTime()
    {
        // The goal is read again on each change, so a goal that changes during a level is picked
        // up.
        CalculateGoal();
        // Only the last three seconds (3, 2, 1) are shown; zero, negative values and anything
        // above 3 close the display.
        if (timeLeft > 0 && timeLeft < 4)
        {
            textDisplay.text = string.Empty + timeLeft;
            animator.SetBool(animationOpenId, true);
            animator.SetTrigger(animationTickId);
        }
        else
        {
            animator.SetBool(animationOpenId, false);
        }
    }

    /// <summary>
    /// Finds the player.
    /// </summary>
    /// <returns>an enumerator</returns>
    private IEnumerator FindPlayer()
    {
        // Polls every 0.1 seconds until a PlayerResetter flagged as MainPlayer exists.
        while (targetPlayer == null)
        {
            var mainPlayer = FindObjectsOfType<PlayerResetter>().Where(t => t.MainPlayer).FirstOrDefault();
            if (mainPlayer != null)
            {
                targetPlayer = mainPlayer.transform;
            }

            yield return new WaitForSeconds(0.1f);
        }

        // Colors are applied only after a player is found, using the current player's settings.
        textDisplay.color = GameInformation.Instance.CurrentPlayer.ParticleColor;
        textBackground.color = GameInformation.Instance.CurrentPlayer.TimeDisplayBackgroundColor;
        StartCoroutine(Follow());
    }

    /// <summary>
    /// Follows player update
    /// </summary>
    /// <returns>an IEnumerator</returns>
    private IEnumerator Follow()
    {
        // A destroyed target compares equal to null in Unity, which ends the loop.
        while (targetPlayer != null)
        {
            transform.position = targetPlayer.transform.position;
            yield return null;
        }

        // When the target is lost, searching starts again, so the display re-attaches to a new
        // main player.
        StartCoroutine(FindPlayer());
    }
}
