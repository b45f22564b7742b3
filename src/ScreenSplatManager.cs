/*
 * Shows blood splats on the HUD camera from a fixed pool of prefab copies, but only when gore is
 * enabled and the avatar can bleed. Initialize fills the pool, BurstScreenSplat moves splats from
 * the pool to the active list, and ReturnSplat or Reset moves them back. With bleeding off, each
 * public call returns early and the lists are never created.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenSplatManager : MonoBehaviorSingleton<ScreenSplatManager> {

    public int poolSize = 15;
    public ScreenSplat splatPrefab;

    private List<ScreenSplat> pool;
    private List<ScreenSplat> activeSplats;

    private bool canBleed;

    Camera hudCamera;

    protected override void Initialize()
    {
        canBleed = ConfigParams.Instance.UseGore() && CharHelper.GetAvatar().canBleed;
        if (!canBleed)
        {
            return;
        }

        pool = new List<ScreenSplat>(poolSize);
        activeSplats = new List<ScreenSplat>(poolSize);

        // The pool is filled once here. When it runs empty, further splats are skipped until some
        // are returned.
        for (int i = 0; i < poolSize; i++)
        {
            GameObject newSplat = ((GameObject)Instantiate(splatPrefab.gameObject)).gameObject;
            ScreenSplat comp = newSplat.GetComponent<ScreenSplat>();
            comp.gameObject.SetActive(false);
            comp.gameObject.layer = 9;
            comp.childMesh.layer = 9;
            pool.Add(comp);
        }
    }

    public void BurstScreenSplat(float intensity, float coverage = 1f)
    {
        if (!canBleed)
        {
            return;
        }

        // Intensity is kept within 0.75 to 1 and coverage within 0 to 1.
        intensity = Mathf.Clamp(intensity, 0.75f, 1f);
        coverage = Mathf.Clamp01(coverage);

        float maxHits = coverage * poolSize;
        // The loop is inclusive. Coverage 0.5 with 15 in the pool gives maxHits 7.5 and eight
        // splats (i = 0 to 7), and coverage 0 still gives one.
        for (int i = 0; i <= maxHits; i++)
        {
            RandomScreenSplat(intensity);
        }
    }

    protected void RandomScreenSplat(float intensity)
    {
        int screenWidth = GUI3DManager.Instance.GetGUI("Hud").ReferenceScreenWidth;
        int screenHeight = GUI3DManager.Instance.GetGUI("Hud").ReferenceScreenHeight;

        if (hudCamera == null && GUI3DManager.Instance && GUI3DManager.Instance.GetGUI("Hud"))
            hudCamera = GUI3DManager.Instance.GetGUI("Hud").MainCamera;

        if (hudCamera == null)
        {
            return;
        }

        float pixelXperGUIPoint = hudCamera.pixelWidth / screenWidth;
        float pixelYperGUIPoint = hudCamera.pixelHeight / screenHeight;

        float minSize = Mathf.Min(pixelXperGUIPoint, pixelYperGUIPoint);

        float hudAspectRatio = hudCamera.pixelWidth / hudCamera.pixelHeight;
        // The position is random across the camera's view: x spans the aspect-scaled width and y
        // the height, both centred, and z is twice the orthographic size.
        Vector3 randomPos = new Vector3(hudAspectRatio * (UnityEngine.Random.value - 0.5f), UnityEngine.Random.value - 0.5f, 1) * hudCamera.orthographicSize * 2;
        
        float gemOriginDistance = new Vector2(hudCamera.orthographicSize, hudCamera.orthographicSize).magnitude;
        float gemDistance = new Vector2(randomPos.x, randomPos.y).magnitude;
        // Splats near the centre come out smaller. Proximity is the squared ratio of the distance
        // to the (size, size) corner distance, plus 0.2, so the centre gives 0.2 and a point at
        // the corner distance gives 1.2, clamped to 1.
        float proximity = Mathf.Clamp01(Mathf.Pow(gemDistance / gemOriginDistance, 2) + 0.2f);

        if (pool.Count > 0)
        {
            ScreenSplat newSplat = pool[0];
            newSplat.gameObject.SetActive(true);
            newSplat.transform.parent = hudCamera.transform;

            newSplat.maxAlpha = intensity + (1f - intensity * UnityEngine.Random.value * 0.5f);
            newSplat.Initialize();

            newSplat.transform.position = randomPos;
            // Example: intensity 0.75 and a random value of 0 give 0.75 × 125 = 93.75, before
            // proximity and minSize scale it.
            newSplat.transform.localScale = Vector3.one * intensity * (UnityEngine.Random.value * 100f + 125f) * proximity * minSize;
            newSplat.transform.LookAt(randomPos - Vector3.forward);

            activeSplats.Add(newSplat);
            pool.Remove(newSplat);
        }
    }

    public void ReturnSplat(ScreenSplat splat)
    {
        if (!canBleed || pool == null)
        {
            return;
        }

        splat.gameObject.SetActive(false);
        pool.Add(splat);
        activeSplats.Remove(splat);
    }

    public void Reset()
    {
        if (!canBleed)
        {
            return;
        }

        // Walks backward because ReturnSplat removes each entry from activeSplats during the loop.
        for (int i = activeSplats.Count - 1; i >= 0; i--)
        {
            ReturnSplat(activeSplats[i]);
        }
    }

}
