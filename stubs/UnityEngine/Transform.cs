// Stand-in for the Unity engine: Transform and RectTransform, positions under a parent. Not the engine.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent scale is ignored in the world position, unlike Unity.
			get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		internal void Attach(Transform p) {
			if (parent is object) parent.children.Remove(this);
			parent = p;
			if (p is object) p.children.Add(this);
		}

		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			Attach(p);
			position = pos;
			rotation = rot;
		}

		public bool IsChildOf(Transform p) {
			return ReferenceEquals(this, p) || (parent is object && parent.IsChildOf(p));
		}

		public void Translate(Vector3 v) { position = position + rotation * v; }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position, Vector3.up); }
	}

	public class RectTransform : Transform {
	}
}
