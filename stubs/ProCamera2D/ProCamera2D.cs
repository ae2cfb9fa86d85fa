// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera follows its targets and can shake.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [System.Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    /// <summary>Each LateUpdate the camera is centred (x/y) on the mean of its targets, plus any shake.</summary>
    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public Camera GameCamera => GetComponent<Camera>();

        internal Vector3 ShakeOffset;
        Vector3 appliedOffset;

        void LateUpdate()
        {
            var p = transform.position - appliedOffset;
            var targets = CameraTargets.Where(t => t.TargetTransform != null).ToList();
            if (targets.Count > 0)
            {
                // Unlike ProCamera2D, which eases the camera towards its targets with follow
                // smoothness and weighs each target by its influence, this stub snaps to the plain
                // mean of the target positions every frame.
                p.x = targets.Average(t => t.TargetTransform.position.x);
                p.y = targets.Average(t => t.TargetTransform.position.y);
            }
            transform.position = p + ShakeOffset;
            appliedOffset = ShakeOffset;
        }
    }

    [System.Serializable]
    public class ShakePreset
    {
        public string Name;
        public Vector2 Strength = new Vector2(1, 1);
        public float Duration = 0.5f;
    }

    /// <summary>Shakes the ProCamera2D beside it by a named preset: a random offset fading out over the duration.</summary>
    public class ProCamera2DShake : MonoBehaviour
    {
        public List<ShakePreset> ShakePresets = new List<ShakePreset>();

        ShakePreset current;
        float remaining;

        public void Shake(string presetName)
        {
            var preset = ShakePresets.FirstOrDefault(p => p.Name == presetName);
            if (preset == null)
            {
                Debug.LogWarning("No shake preset named " + presetName);
                return;
            }
            current = preset;
            remaining = preset.Duration;
        }

        void Update()
        {
            if (current == null)
                return;
            var cam = GetComponent<ProCamera2D>();
            if (cam == null)
                return;
            remaining -= Time.deltaTime;
            float fade = Mathf.Clamp01(remaining / current.Duration);
            cam.ShakeOffset = remaining > 0
                ? new Vector3(Random.Range(-1f, 1f) * current.Strength.x * fade, Random.Range(-1f, 1f) * current.Strength.y * fade, 0)
                : Vector3.zero;
            if (remaining <= 0)
                current = null;
        }
    }
}
