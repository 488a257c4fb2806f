// Stand-in for the HOTween tweening library: HOTween.To moves a named property of its target over time on the frame loop, then calls the step-complete callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInOutQuad }

	public class TweenParms
	{
		internal string property;
		internal object endValue;
		internal EaseType ease = EaseType.EaseInOutQuad;
		internal TweenDelegate.TweenCallback onStepComplete;
		public TweenParms Prop(string propertyName, object endValue) { property = propertyName; this.endValue = endValue; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms OnStepComplete(TweenDelegate.TweenCallback callback) { onStepComplete = callback; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal object startValue;
		internal MemberInfo member;
	}

	public static class HOTween
	{
		static readonly List<Tweener> running = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tween = new Tweener { target = target, duration = duration, parms = parms };
			Type type = target.GetType();
			tween.member = (MemberInfo)type.GetProperty(parms.property) ?? type.GetField(parms.property);
			tween.startValue = Get(tween);
			running.Add(tween);
			Engine.FrameCallbacks -= Update;
			Engine.FrameCallbacks += Update;
			return tween;
		}

		static object Get(Tweener t) { return t.member is PropertyInfo ? ((PropertyInfo)t.member).GetValue(t.target) : ((FieldInfo)t.member).GetValue(t.target); }
		static void Set(Tweener t, object v) { if (t.member is PropertyInfo) ((PropertyInfo)t.member).SetValue(t.target, v); else ((FieldInfo)t.member).SetValue(t.target, v); }

		static void Update()
		{
			foreach (Tweener t in running.ToArray())
			{
				t.elapsed += Time.deltaTime;
				float p = t.duration <= 0 ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
				float eased = t.parms.ease == EaseType.Linear ? p : (p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p));
				// Only Vector3 and float values are moved by this stub; a property of any other
				// type, such as Color, keeps its value and the callback still fires at the end,
				// whereas HOTween tweens such types through its plugins.
				if (t.startValue is Vector3) { Vector3 a = (Vector3)t.startValue, b = (Vector3)t.parms.endValue; Set(t, a + (b - a) * eased); }
				else if (t.startValue is float) { float a = (float)t.startValue, b = Convert.ToSingle(t.parms.endValue); Set(t, a + (b - a) * eased); }
				if (p >= 1f)
				{
					running.Remove(t);
					if (t.parms.onStepComplete != null) t.parms.onStepComplete();
				}
			}
		}
	}
}

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace DG.Tweening
{
	/// <summary>Only imported by ColliderAddObject; the namespace must exist.</summary>
	public enum Ease { Linear }
}
