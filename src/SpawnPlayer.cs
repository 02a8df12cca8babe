/*
 * Spawns the player planet through an animated portal and respawns it on every game reset.
 * StartSpawning creates the planet once, places it at the spawner, can make it the camera target,
 * and runs the spawn routine. Game's OnGameReset reruns that routine while respawning is enabled.
 * The routine repositions and hides the planet, opens the portal, loads player data, registers the
 * planet with the goal portal, respawns it and closes the portal.
 */
using System.Collections;
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    [SerializeField] Transform CopyTransformOnSpawnFrom;
    Animator animator;

    [SerializeField] float appearDelay;
    [SerializeField] GameObject playerPrefab;
    [SerializeField] PlayerData forcedPlanetData;

    GameObject planet;
    CameraScroll cameraScroll;

    public bool RespawnEnabled { get { return respawnEnabled; } set { respawnEnabled = value; } }

    [SerializeField] bool spawnOnStart = true;
    [SerializeField] bool respawnEnabled = true;
    public bool SetAsCameraTarget { get { return setAsCameraTarget; } }


    /// <summary>
    /// Hashed once so that SetBool avoids a string lookup on every spawn.
    /// </summary>
    readonly int portalActiveId = Animator.StringToHash("active");

    [SerializeField] float spawnDelay = 0.5f;
    [SerializeField] float hideDelay = 3f;
    [SerializeField] bool setAsCameraTarget = true;

    void Start()
    {
        if (spawnOnStart)
        {
            StartSpawning();
        }

        // Subscribed after the first spawn; OnDestroy removes the handler when Game still exists.
        Game.instance.OnGameReset += HandleOnGameReset;
    }

    public void StartSpawning()
    {
        // Re-enables respawning, which undoes an earlier RespawnEnabled = false.
        respawnEnabled = true;

        animator = GetComponent<Animator>();

        // The planet is instantiated only once and reused by later calls.
        if (planet == null)
        {
            planet = Instantiate(playerPrefab, playerPrefab.transform.position, Quaternion.identity, transform.parent);

            if (forcedPlanetData != null)
            {
                planet.GetComponent<PlayerLoader>().ForcedPlayerData = forcedPlanetData;
            }
        }

        // Takes the spawner's x and y while keeping the planet's own z.
        planet.transform.position = new Vector3(transform.position.x, transform.position.y, planet.transform.position.z);

        cameraScroll = FindObjectOfType<CameraScroll>();

        if (SetAsCameraTarget)
        {
            planet.GetComponent<PlayerResetter>().MainPlayer = true;
            cameraScroll.SetTargetPlayer(planet.transform);
        }

        HandleOnGameReset();
    }

    public void RemovePlanetFromPlay()
    {
        planet.GetComponent<ExplosionController>().KillPlayerInstantlyWithoutRespawn();
    }

    void OnDestroy()
    {
        if(Game.instance != null)
        {
            Game.instance.OnGameReset -= HandleOnGameReset;
        }
       
    }

    private void HandleOnGameReset()
    {
        if (respawnEnabled)
        {
            StartCoroutine(SpawnRoutine());
        }
    }

    IEnumerator SpawnRoutine()
    {
        yield return null;

        // When set, the spawner follows another transform and stores that point as the planet's
        // reset position.
        if (CopyTransformOnSpawnFrom != null)
        {
            transform.position = CopyTransformOnSpawnFrom.position;
            planet.GetComponent<PlayerResetter>().StartPosition = transform.position;
        }

        planet.GetComponent<PlayerResetter>().Reposition();

        if (SetAsCameraTarget)
        {
            cameraScroll.ForceSnapToTarget();
        }

        // Zero scale keeps the planet invisible through the portal delays.
        planet.transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(appearDelay);

        animator.SetBool(portalActiveId, true);

        yield return new WaitForSeconds(spawnDelay);

        // Only Player-tagged planets get the world's player data and join the goal count. The
        // Contains check stops the same planet being added twice across resets.
        if (planet.tag == "Player")
        {
            PlayerData playerPlanetData = FindObjectOfType<Level>().GetWorldData.PlayerPlanet;
            planet.GetComponent<PlayerLoader>().LoadPlayer(playerPlanetData);

            Portal portal = FindObjectOfType<Portal>();

            NeedsToGetToGoal needsToGetToGoalComponent = planet.GetComponent<NeedsToGetToGoal>();

            if (needsToGetToGoalComponent != null && !portal.totalPlanets.Contains(needsToGetToGoalComponent))
            {
                portal.totalPlanets.Add(needsToGetToGoalComponent);
            }
        }

        planet.GetComponent<PlayerResetter>().Respawn();

        // Example: appearDelay 0.5, spawnDelay 0.5 and hideDelay 3 open the portal after 0.5
        // seconds and keep it active for 3.5 more.
        yield return new WaitForSeconds(hideDelay);

        animator.SetBool(portalActiveId, false);
    }
}
