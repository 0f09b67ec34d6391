/*
 * Keeps an int in memory only as two masked copies: the value XORed with a random key, and the
 * bitwise complement of that result. Reading the value rebuilds it from the first copy and checks
 * it against the second. If they disagree, it logs an error and returns a substitute value chosen
 * when the instance was built. Every operator, comparison and conversion reads through encValue,
 * and each arithmetic operator returns a new instance with its own key.
 */
using UnityEngine;

public class EncryptInt {
	private int _key;
	private int _xorValue;
	private int _bitwiseValue;
	
	private bool _refreshKey;
	
	public bool refreshKey {
		set {
			_refreshKey = value;
		}
	}
	
	private int _exceptValue;
	public int exceptValue
	{
		set{
			_exceptValue = value;
		}
	}
	
	public int encValue {
		get {
			int retVal = _xorValue ^ _key;
			
			// The two copies must agree, since ~_bitwiseValue equals value ^ key. For value 5 and
			// key 0x10000, _xorValue is 0x10005 and _bitwiseValue is ~0x10005, and both paths give
			// back 5.
			if (retVal != (~_bitwiseValue ^ _key)) {
				retVal = _exceptValue;
				Debug.LogError("Hack");
			}
			
			return retVal;
		}
		
		set {
			if (_refreshKey) {
				// The int overload of Random.Range excludes its maximum, so the key lies in
				// [65535, 0x0FFFFFFF); a new key is drawn on a write only while refreshKey is
				// true.
				_key = Random.Range(65535, 0x0FFFFFFF);
				Debug.Log("KeySet");
			}
			
			_xorValue = value ^ _key;
			_bitwiseValue = ~(value ^ _key);
		}
	}
	
	public EncryptInt(int value) {
		Init();
		encValue = value;
	}
	
	public EncryptInt() {
		Init();
		encValue = 0;
	}
	
	private void Init() {
		_refreshKey = false;
		_key = Random.Range(65535, 0x0FFFFFFF);
		// The substitute lies in 0..9, because the int Random.Range excludes 10.
		_exceptValue = Random.Range(0,10);
	}
	
	public override string ToString() {
		return encValue.ToString();
	}
	
	public override bool Equals (object obj) 
	{
		if (obj == null) 
		{
			return false;
		}
	
		EncryptInt encryptInt = obj as EncryptInt;
		// Casting to object compares references, so this null check does not call the overloaded
		// == below, which would dereference null.
		if ((object)encryptInt == null)
		{
			return false;
		}
		return encValue == encryptInt.encValue;
	}
		
	public bool Equals (EncryptInt other) 
	{
		// Unlike Equals(object), this overload dereferences other and throws on null.
		return encValue == other.encValue;
	}
	
	public override int GetHashCode() 
	{
		// Hashing the plain value keeps equal values on equal hashes, matching Equals.
		return encValue;
	}
	
	#region operator
	/// <summary>
	/// ++ and -- write into the operand itself and return that same instance, so x++ gives back the
	/// already-updated object rather than a copy of the old value.
	/// </summary>
	public static EncryptInt operator ++(EncryptInt ev) {
		ev.encValue = ev.encValue + 1;
		return ev;
	}
	
	public static EncryptInt operator --(EncryptInt ev) {
		ev.encValue = ev.encValue - 1;
		return ev;
	}
	
	public static EncryptInt operator +(EncryptInt e1, EncryptInt e2) {
		return new EncryptInt(e1.encValue + e2.encValue);
	}
	
	public static EncryptInt operator -(EncryptInt e1, EncryptInt e2) {
		return new EncryptInt(e1.encValue - e2.encValue);
	}
	
	public static EncryptInt operator *(EncryptInt e1, EncryptInt e2) {
		return new EncryptInt(e1.encValue * e2.encValue);
	} 
	
	public static EncryptInt operator /(EncryptInt e1, EncryptInt e2) {
		// A zero divisor throws DivideByZeroException, as with plain ints.
		return new EncryptInt(e1.encValue / e2.encValue);
	}

	public static EncryptInt operator %(EncryptInt e1, EncryptInt e2) {
		return new EncryptInt(e1.encValue % e2.encValue);
	}	
	
	public static implicit operator int(EncryptInt ev) {
		return ev.encValue;
	}

	/// <summary>
	/// All comparison operators read encValue on both sides, so a null operand throws
	/// NullReferenceException.
	/// </summary>
	public static bool operator ==(EncryptInt e1, EncryptInt e2)
	{
		return e1.encValue == e2.encValue;
	}
	
	public static bool operator !=(EncryptInt e1, EncryptInt e2)
	{
		return !(e1.encValue == e2.encValue);
	}
	
	public static bool operator <(EncryptInt e1, EncryptInt e2)
	{
		return e1.encValue < e2.encValue;
	}
	
	public static bool operator <=(EncryptInt e1, EncryptInt e2)
	{
		return e1.encValue <= e2.encValue;
	}
	
	public static bool operator >(EncryptInt e1, EncryptInt e2)
	{
		return e1.encValue > e2.encValue;
	}
	
	public static bool operator >=(EncryptInt e1, EncryptInt e2)
	{
		return e1.encValue >= e2.encValue;
	}
	#endregion
}
