// Stand-ins for the game's plug-ins, which can't be had here. Written from what src/ calls; not the
// plug-ins' code.
//  - DOTween (DG.Tweening): the three Transform tweens, run frame by frame by Engine (linear ease).
//  - The HUD-text plug-in (bl_HUDText, bl_Guidance): a rising Text under CanvasParent, removed after a second.
//  - The joystick plug-in (EasyJoystick): only its type is named in src/.
//  - JSONObject: a tree of list, keys, n and str; the parsing is System.Text.Json's.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static void Run(Transform target, float duration, System.Action<float, float> step)
        {
            float elapsed = 0;
            Engine.s_Tweens.Add(() =>
            {
                if (!target) return false;
                float dt = System.Math.Min(Time.deltaTime, duration - elapsed);
                elapsed += dt;
                step(elapsed / duration, dt / duration);
                return elapsed < duration;
            });
        }

        /// <summary>
        /// Returns nothing, where DOTween's shortcuts return the tween so it can be chained or
        /// configured.
        /// </summary>
        public static void DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            Run(target, duration, (t, _) => target.localScale = from + (Vector3.one * endValue - from) * t);
        }

        /// <summary>
        /// vibrato, randomness and snapping are ignored here, though DOTween uses them; each frame
        /// picks a fresh random x and y offset within a range that falls linearly from strength to
        /// 0, and z is never shaken.
        /// </summary>
        public static void DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 origin = target.position;
            Run(target, duration, (t, _) =>
            {
                float k = strength * (1 - t);
                target.position = origin + new Vector3(Random.Range(-k, k), Random.Range(-k, k), 0);
            });
        }

        public static void DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping)
        {
            Run(target, duration, (_, dt) => target.position += byValue * dt);
        }
    }
}

public enum bl_Guidance { Up }

public class bl_HUDText : MonoBehaviour
{
    public Transform CanvasParent;

    public void NewText(string text, Transform target, Color color, int size, float speed, float yAcceleration, float yAccelerationScaleFactor, bl_Guidance guidance)
    {
        Text hudText = new GameObject("HUDText", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        hudText.text = text;
        hudText.color = color;
        hudText.transform.SetParent(CanvasParent);
        Vector3 screenPos = Camera.main.WorldToScreenPoint(target.position);
        hudText.transform.position = new Vector3(screenPos.x, screenPos.y, 0);
        StartCoroutine(Rise(hudText, speed));
    }

    IEnumerator Rise(Text hudText, float speed)
    {
        for (float time = 0; time < 1f; time += Time.deltaTime)
        {
            hudText.transform.position += Vector3.up * speed * Time.deltaTime * 10;
            yield return null;
        }
        Destroy(hudText.gameObject);
    }
}

public class EasyJoystick : MonoBehaviour
{
}

public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public float n;
    public string str;

    public JSONObject(string text) : this(JsonDocument.Parse(text).RootElement) { }

    JSONObject(JsonElement e)
    {
        if (e.ValueKind == JsonValueKind.Array) foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
        if (e.ValueKind == JsonValueKind.Object)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                keys.Add(p.Name);
                list.Add(new JSONObject(p.Value));
            }
        }
        if (e.ValueKind == JsonValueKind.Number) n = e.GetSingle();
        if (e.ValueKind == JsonValueKind.String) str = e.GetString();
    }

    public JSONObject this[string key] => keys.Contains(key) ? list[keys.IndexOf(key)] : null;
}
