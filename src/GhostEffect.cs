/*
 * Fades a list of pooled sprite trail parts behind an object while the effect is on. RunGhostFx
 * stores the colour and takes its alpha as the starting alpha, and StopGhostFx turns the effect
 * off. Each frame, Update adds a part on one frame in three and re-tints every part. Die waits a
 * set number of frames, then drops a part from the list and returns it to the pool.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostEffect : MonoBehaviour
{
    public Transform ghostPrefabs;
    
    // effect config
    private Color ghostColor = new Color(255, 255, 255, 100);
    private SpawnPool cachePool;
    private List<SpriteRenderer> trailParts = new List<SpriteRenderer>();

    // control config
    public SpriteRenderer spriteRenderer;
    private bool startGhostFx = false;
    private Transform cacheTransform;
    private float startAlpha;
    /// <summary>
    /// Number of frames Die waits before it returns a part to the pool.
    /// </summary>
    private int spawnEffectRate = 15;
    private int currentFrameCount;

    private void Start()
    {
        cacheTransform = transform;
        cachePool = PoolManager.Pools["InGameEffect"];
        startAlpha = ghostColor.a;
    }

    public void SetSprSortingOrder(int order)
    {
    }
    #region Fx Manager
    public void RunGhostFx(Color _color)
    {
        startGhostFx = true;
        ghostColor = _color;
        startAlpha = ghostColor.a;
    }

    public void StopGhostFx()
    {
        startGhostFx = false;
    }
    #endregion

    #region Unity update function
    void Update()
    {
        // A zero time scale means the game is paused, so parts neither spawn nor fade.
        if (Time.timeScale == 0)
        {
            return;
        }

        if (startGhostFx)
        {
            if (currentFrameCount <= 0)
            {
                AddNewTrailPart();
                // Setting the counter to 2 adds a part on one frame in three: on 0 it adds, then
                // it counts down 2 and 1.
                currentFrameCount = 2;
            }
            else
            {
                currentFrameCount--;
            }
            float alpha = startAlpha;
            // Example: startAlpha 0.6 with three parts gives steps of 0.2, so the last part gets
            // 0.4, the middle one 0.2 and the first 0. With no parts the loop body never runs.
            float alphaSubSet = startAlpha / trailParts.Count;
            for (int i = trailParts.Count - 1; i >= 0; i--)
            {
                alpha -= alphaSubSet;
                ghostColor.a = alpha;
                trailParts[i].color = ghostColor;
            }
        }
    }
    #endregion

    #region Action sprites spawner    
    void AddNewTrailPart()
    {
    }
    IEnumerator Die(SpriteRenderer trailPartRenderer)
    {
        int framesLeft = spawnEffectRate;
        while (framesLeft > 0)
        {
            framesLeft--;
            yield return null;
        }

        trailParts.Remove(trailPartRenderer);
        cachePool.Despawn(trailPartRenderer.transform);
    }
    #endregion
}
