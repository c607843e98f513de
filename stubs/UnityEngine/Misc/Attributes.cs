// Stand-in for Unity: the UnityEngine attributes the game puts on its classes and fields.
namespace UnityEngine {
	/// Base of the attributes that change how a field shows in the inspector.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : System.Attribute {
	}

	/// Saves a non-public field as if it were public.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class SerializeField : System.Attribute {
	}

	/// Hides a field from the inspector.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class HideInInspector : System.Attribute {
	}

	/// A heading above a field in the inspector.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute {
		public HeaderAttribute(string header) {
		}
	}

	/// A hint shown over a field in the inspector.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TooltipAttribute : PropertyAttribute {
		public TooltipAttribute(string tooltip) {
		}
	}

	/// Limits a number field to min..max in the inspector.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max) {
		}
	}

	/// Empty space above a field in the inspector.
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute {
		public SpaceAttribute(float height) {
		}
	}

	/// The components this one needs: AddComponent adds them first.
	[System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute {
		public System.Type m_Type0;

		public RequireComponent(System.Type requiredComponent) {
			m_Type0 = requiredComponent;
		}
	}

	/// Lets the class run in the editor; means nothing here.
	[System.AttributeUsage(System.AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class ExecuteInEditMode : System.Attribute {
	}
}
