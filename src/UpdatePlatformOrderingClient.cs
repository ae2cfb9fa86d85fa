/*
 * Each time it is enabled, downloads ad platform priorities as JSON from endpointUrl, writes them
 * onto the matching platforms of AdController and asks it to rebuild its weighting. A failed
 * request only logs a warning and leaves the priorities as they were.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;

/// <summary>
/// Field names are the JSON keys, so {"platforms":[{"platformId":"unity","priority":3}]} sets the
/// Unity Ads platform's priority to 3.
/// </summary>
[Serializable]
public class PlatformPriority
{
    public string platformId;
    public int priority;
}

[Serializable]
public class PlatformOrderDTO
{
    public PlatformPriority[] platforms;
}

public class UpdatePlatformOrderingClient : MonoBehaviour
{
    [SerializeField] private string endpointUrl;

    private AdController adController;

    private void OnEnable()
    {
        adController = AdController.Instance;
        StartCoroutine(tryPullPlatformOrder());
    }

    private IEnumerator tryPullPlatformOrder()
    {
        WWW request = new WWW(endpointUrl);
        yield return request;

        if (string.IsNullOrEmpty(request.error))
        {
            string responseText = request.text;
            var order = JsonUtility.FromJson<PlatformOrderDTO>(responseText);
            overridePlatformOrder(order);
        }
        else
        {
            Debug.LogWarning("Couldn't pull platform order: " + request.error);
        }

        request.Dispose();
    }

    private void overridePlatformOrder(PlatformOrderDTO order)
    {
        AbstractAdPlatform[] platforms = adController.AvailablePlatforms;
        foreach (PlatformPriority p in order.platforms)
        {
            // Ids with no matching platform are skipped, platforms not listed keep their priority,
            // and a repeated id ends with the last value.
            AbstractAdPlatform platform = platforms.FirstOrDefault(o => o.PlatformId == p.platformId);
            if (platform != null)
                platform.Priority = p.priority;
        }
        adController.UpdateWeightedPlatforms();
    }
}
