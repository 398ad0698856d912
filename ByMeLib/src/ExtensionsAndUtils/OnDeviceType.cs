
/*
 * Keeps a separate value for each of six device types plus a Default, and turns into one T when
 * the object is converted implicitly. Each property setter stores its value and raises its flag,
 * but getters ignore the flags, so reading an unset property directly gives default(T). The
 * conversion reads Constants.UIMeasure.DeviceType every time it runs, so the same object can yield
 * different values if that setting changes.
 */
namespace ByMeLib.ExtensionsAndUtils
{
	/// <summary>
	/// Holds a value per device type, with a flag for each so that an explicitly set default(T)
	/// still counts as set.
	/// </summary>
	public class OnDeviceType<T>
	{
		T _mts4, _mts7, _mts10, _mobile, _tablet43, _tablet169, _default;
		/// <summary>
		/// Flags are raised only by the setters and never reset, so a property once assigned stays
		/// counted as set for the life of the object.
		/// </summary>
		bool _isMts4Set, _isMts7Set, _isMts10Set, _isMobileSet, _isTablet43Set, _isTablet169Set, _isDefaultSet;
		public T MTS4 {
			get => _mts4;
			set {
				_mts4 = value;
				_isMts4Set = true;
			}
		}

		public T MTS7 {
			get => _mts7;
			set {
				_mts7 = value;
				_isMts7Set = true;
			}
		}

		public T MTS10 {
			get => _mts10;
			set {
				_mts10 = value;
				_isMts10Set = true;
			}
		}

		public T Mobile {
			get => _mobile;
			set {
				_mobile = value;
				_isMobileSet = true;
			}
		}

		public T Tablet43 {
			get => _tablet43;
			set {
				_tablet43 = value;
				_isTablet43Set = true;
			}
		}

		public T Tablet169 {
			get => _tablet169;
			set {
				_tablet169 = value;
				_isTablet169Set = true;
			}
		}

		public T Default {
			get => _default;
			set {
				_default = value;
				_isDefaultSet = true;
			}
		}


		/// <summary>
		/// Uses the value for the current device, then Default, and otherwise default(T).
		/// </summary>
		public static implicit operator T(OnDeviceType<T> onDevType) {
		switch (Constants.UIMeasure.DeviceType){
				case DeviceType.mobile:
				if (onDevType._isMobileSet) 
				{
					return onDevType.Mobile;
				}
				if (onDevType._isDefaultSet)
				{
					return onDevType.Default;
				}

				// For example, on a mobile device with only Tablet43 set, neither flag checked
				// here is set, so the result is default(T), not the tablet value.
				return default;
				
			case DeviceType.mts4:
			// Unknown device types fall back to the MTS4 value.
			default:
				if (onDevType._isMts4Set)
					return onDevType.MTS4;

				if (onDevType._isDefaultSet)
					return onDevType.Default;
				
				return default;
				
			case DeviceType.mts7:
				if (onDevType._isMts7Set)
					return onDevType.MTS7;

				if (onDevType._isDefaultSet)
					return onDevType.Default;
				return default;

			case DeviceType.mts10:
				if (onDevType._isMts10Set)
					return onDevType.MTS10;

				if (onDevType._isDefaultSet)
					return onDevType.Default;
				
				return default;
				
			case DeviceType.tablet4_3:
				if (onDevType._isTablet43Set)
					return onDevType.Tablet43;

				if (onDevType._isDefaultSet)
					return onDevType.Default;
				return default;

			case DeviceType.tablet16_9:
				if (onDevType._isTablet169Set)
					return onDevType.Tablet169;

				if (onDevType._isDefaultSet)
					return onDevType.Default;
				return default;
		}
	}

		public OnDeviceType()
		{
		}
	}
}
