// Stand-in for UnityEngine.Transform: parent and children, local and world position, rotation and scale.
namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable<Transform>
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parent_;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parent_; set => SetParent(value, true); }
		public Transform root => parent_ is null ? this : parent_.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator<Transform> GetEnumerator() => children.ToList().GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			bool inScene = root.gameObject.isRoot;
			if (parent_ is null) Engine.RemoveRoot(gameObject); else parent_.children.Remove(this);
			parent_ = p;
			if (p is null) { if (inScene) Engine.AddRoot(gameObject); }
			else p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			bool isActive = gameObject.activeInHierarchy;
			if (isActive && !wasActive) Engine.Activate(gameObject);
			else if (wasActive && !isActive) Engine.Deactivate(gameObject);
		}

		/// <summary>
		/// Rotation plays no part here: world scale is the product of the local scales, component
		/// by component. Unity's lossyScale comes from the world matrix and skews under a rotated
		/// child of a non-uniformly scaled parent.
		/// </summary>
		public Vector3 lossyScale => parent_ is null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);
		public Vector3 position
		{
			get => parent_ is null ? localPosition : parent_.position + parent_.rotation * Vector3.Scale(parent_.lossyScale, localPosition);
			set
			{
				if (parent_ is null) { localPosition = value; return; }
				Vector3 local = Quaternion.Inverse(parent_.rotation) * (value - parent_.position), s = parent_.lossyScale;
				localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get => parent_ is null ? localRotation : parent_.rotation * localRotation;
			set => localRotation = parent_ is null ? value : Quaternion.Inverse(parent_.rotation) * value;
		}
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.World ? translation : rotation * translation;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		/// <summary>A child by name or path, inactive ones too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t is null) return null;
			}
			return t;
		}
	}
}
