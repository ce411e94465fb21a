// Stand-in for the Unity engine's Transform and RectTransform: parent and children, local and
// world position, rotation and scale, FindChild by name or path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		Quaternion localRotationValue = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Kept of unit length, as Unity keeps it, whatever quaternion is written.</summary>
		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set
			{
				float n = (float)System.Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				localRotationValue = n > 0f ? new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n) : Quaternion.identity;
			}
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			Vector3 s = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			AttachTo(parent);
			position = p;
			rotation = r;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			if (wasActive != gameObject.activeInHierarchy) Host.RefreshHierarchy(gameObject);
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		internal void AttachTo(Transform parent)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = parent;
			if (parent != null) parent.children.Add(this);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentValue != null) t = t.parentValue;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name) { return Find(name); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.name == part && !child.destroyed) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 p)
		{
			for (Transform t = this; t != null; t = t.parentValue)
				p = t.localRotation * Vector3.Scale(t.localScale, p) + t.localPosition;
			return p;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentValue != null) p = parentValue.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Kept apart from localPosition and position, unlike Unity, where setting the anchored
		/// position moves the transform.
		/// </summary>
		public Vector3 anchoredPosition3D;

		public Vector2 anchoredPosition
		{
			get { return anchoredPosition3D; }
			set { anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z); }
		}
	}
}
