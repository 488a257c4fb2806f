// Stand-in for the Unity engine's built-in components and render state: renderers, meshes, colliders, physics raycasts, cameras, lights, sound, gizmos and settings, kept as state the host can read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int width, int height) { } }
	public class Shader : Object { public static int globalMaximumLOD = int.MaxValue; }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material instanceMaterial;
		public Material sharedMaterial = new Material();
		/// <summary>The renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get { if (instanceMaterial == null) instanceMaterial = new Material { color = sharedMaterial.color, mainTextureOffset = sharedMaterial.mainTextureOffset }; return instanceMaterial; }
			set { instanceMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color32[] colors32 = new Color32[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		Mesh instanceMesh;
		/// <summary>This filter's own copy of the shared mesh, made on first use.</summary>
		public Mesh mesh
		{
			get { if (instanceMesh == null) instanceMesh = new Mesh { vertices = (Vector3[])sharedMesh.vertices.Clone(), colors32 = (Color32[])sharedMesh.colors32.Clone() }; return instanceMesh; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// SphereCollider does not override this, so its bounds are a zero-size box at the object's
		/// position, whereas Unity's sphere collider bounds cover its radius.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>World-space box around the rotated and scaled collider.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 p = transform.TransformPoint(corner);
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class Rigidbody : Component { }
	public class Collision { public Collider collider; }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>Nearest enabled box collider of an active object on a layer in the mask, along the ray within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					BoxCollider box = c as BoxCollider;
					// Only box colliders can be hit in this stub; sphere colliders never are,
					// unlike Unity.
					if (box == null || !box.enabled || box.destroyed) continue;
					float distance;
					if (HitBox(ray, box, out distance) && distance <= maxDistance && distance < best)
					{
						best = distance;
						hitInfo.point = ray.GetPoint(distance);
						hitInfo.distance = distance;
						hitInfo.collider = box;
					}
				}
			}
			return best < float.MaxValue;
		}

		static bool HitBox(Ray ray, BoxCollider box, out float distance)
		{
			Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
			Vector3 scale = box.transform.lossyScale;
			Vector3 o = inverse * (ray.origin - box.transform.TransformPoint(box.center));
			Vector3 d = inverse * ray.direction;
			Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
			float near = 0, far = float.MaxValue;
			distance = 0;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < -hs[i] || os[i] > hs[i]) return false; continue; }
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			// Because near starts at 0, a ray whose origin is inside the box hits it at distance
			// 0, whereas Unity's Raycast does not detect a collider that contains the ray's
			// origin.
			distance = near;
			return true;
		}
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float farClipPlane = 1000f;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float[] layerCullDistances = new float[32];
		public int cullingMask = -1;

		/// <summary>The enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
					if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float nx = 2f * screen.x / Screen.width - 1f, ny = 2f * screen.y / Screen.height - 1f;
			// The ray is always built as for a perspective camera, since orthographic is read only
			// by ViewportToWorldPoint, whereas Unity gives an orthographic camera parallel rays.
			return new Ray(transform.position, transform.rotation * new Vector3(nx * Tan * Aspect, ny * Tan, 1f));
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0);
			return new Vector3((local.x / (local.z * Tan * Aspect) + 1f) / 2f, (local.y / (local.z * Tan) + 1f) / 2f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			float nx = viewport.x * 2f - 1f, ny = viewport.y * 2f - 1f;
			if (orthographic) return transform.position + transform.rotation * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, viewport.z);
			return transform.position + transform.rotation * new Vector3(nx * Tan * Aspect * viewport.z, ny * Tan * viewport.z, viewport.z);
		}
	}

	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour { public LightShadows shadows = LightShadows.None; }

	public class AudioClip : Object { public float length = 1f; }
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		/// <summary>Every clip played, in order, with its volume scale: what the host and tests read.</summary>
		public static readonly List<string> plays = new List<string>();
		public float volume = 1f;
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			plays.Add((clip == null ? "null" : clip.name) + " x" + volumeScale.ToString("0.##") + " on " + gameObject.name);
		}
		public void Stop() { plays.Add("stop on " + gameObject.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { plays.Add((clip == null ? "null" : clip.name) + " at " + position); }
	}

	public class GUITexture : Behaviour { public Color color = Color.white; }
	public class TextMesh : Component { public string text = string.Empty; }

	public static class QualitySettings
	{
		static int level = 5;
		public static int antiAliasing;
		public static int masterTextureLimit;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
		internal static void Reset() { level = 5; antiAliasing = 0; masterTextureLimit = 0; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.black;
		public static Color fogColor = Color.gray;
		public static bool fog;
	}

	public static class Gizmos
	{
		/// <summary>Every gizmo drawn, in order: what the host and tests read.</summary>
		public static readonly List<string> calls = new List<string>();
		public static Color color = Color.white;
		public static void DrawRay(Vector3 from, Vector3 direction) { calls.Add("Ray " + from + " " + direction + " " + color); }
		public static void DrawCube(Vector3 center, Vector3 size) { calls.Add("Cube " + center + " " + size + " " + color); }
	}
}
