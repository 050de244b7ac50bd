/*
 * Wraps Hashtable with typed get and set helpers, so callers can store and fetch boxed primitives,
 * strings and objects without writing casts. Each setter writes through the indexer, so a second
 * set for an equal key replaces the first value. Each getter reads the indexer, which yields null
 * for a missing key. The static empty and size helpers accept a null map and treat it as having no
 * entries.
 */
using System;
using System.Collections;

namespace ibex4.collections
{
	
	class GenericMap : Hashtable
	{
		/// <summary>
		/// One instance is shared by every user of EMPTY, so an entry added through it is seen by
		/// all of them.
		/// </summary>
		public static GenericMap EMPTY = new GenericMap();
			
		
		public GenericMap() : base()
		{
	
		}
		
		/// <summary>
		/// Hashtable's IDictionary constructor copies the key and value references of other into
		/// this map, and a null other throws ArgumentNullException.
		/// </summary>
		public GenericMap(GenericMap other) : base ((IDictionary)other)
		{
		}

		public static bool empty(GenericMap other)
		{
			return (other == null || other.empty());
		}

		public static int size (GenericMap other)
		{
			if (other == null)
				return 0;

			return other.size();
		}
		
		public void clear()
		{
			base.Clear();
		}
		

		public object getObjectWithShort (short key)
		{return this[key];
		}
		
		
		/// <summary>
		/// Keys are boxed, and boxed values of different numeric types never compare equal, so an
		/// entry set with short key 5 is not found by this int lookup of 5, which returns null.
		/// </summary>
		public object getObjectWithInt (int key)
		{
			return this[key];
		}
		
		
		public object getObjectWithChar (char key)
		{return this[key];}

		public bool containsKeyShort (short id)
		{return base.ContainsKey (id);
		}
		public bool containsKeyChar (char id)
		{
			return base.ContainsKey (id);
		}
	
		
		// use where explicit conversion to short is not desirable
		public void setShortObject (short id, Object prop)
		{
			this[id] = prop;
		}
		
		// use where explicit conversion to short is not desirable
		public void setObjectShort (Object key, short value)
		{
			// Stores a boxed short, so getShort reads it back but getInt on the same key throws
			// InvalidCastException.
			this[key] = value;
		}
		
		
		
		public bool empty ()
		{
			return (Count == 0);
		}

		public int getInt(object key)
		{
			// A missing key unboxes null and throws NullReferenceException, and a value stored as
			// another type, such as a long, throws InvalidCastException.
			return (int) this[key];
		}

		public long getLong (object key)
		{
			return (long) this[key];
		}

		public short getShort(object key)
		{
			return (short) this[key];
		}

		public bool getBoolean(object key)
		{
			return (bool) this[key];
		}

		public string getString(object key)
		{
			// Unlike the value-type getters, a missing key just returns null here; a value that is
			// not a string still throws.
			return (string) this[key];
		}
		
		public string getStringWithInt (int key)
		{
			return (string) this[key];
		}
		
		public string getStringWithLong (long key)
		{
			return (string) this[key];
		}


		public void setString(string key, string value)
		{
			this[key] = value;
		}
		
		public void setObjectLong (long key, Object value)
		{
			this[key] = value;
		}
		
		public void setObject (short key, Object value)
		{
			this[key] = value;
		}
		
		public void setIntObject (int key, Object value)
		{
			this[key] = value;
		}
		
		public void setStringObject (string key, Object value)
		{
			this[key] = value;
		}
		public void setObjectObject (Object key, Object value)
		{
			this[key] = value;
		}

		public void setIntInt(int key, int value)
		{
			this[key] = value;
		}
		
		public void setBoolean(object key, bool value)
		{
			this[key] = value;
		}
		

		public void setObject (int key, object value)
		{
			this[key] = value;
		}

		public void setObject (object key, object value)
		{
			this[key] = value;
		}
		
		
		public void setObjectInt (object key, int value)
		{
			this[key] = value;
		}
		
		public void setStringString (string key, string value)
		{
			this[key] = value;
		}
		public void setStringInt (string key, int value)
		{
			this[key] = value;
		}
		public void setIntString (int key, string value)
		{this[key] = value;
		}
		
		public void setLongString (long key, string value)
		{
			this[key] = value;
		}

		public object getObject(int key)
		{
			return this[key];
		}

		
		public object getObject(char key)
		{
			return this[key];
		}

		public object getObjectShortKey(short key)
		{
			return this[key];
		}
	
		
		public object getObjectLong (long key)
		{
			return this[key];
		}
		
		
		public object getObject (string key)
		{
			return this[(object)key];
		}
		
		public object getObject (object key)
		{
			return this[key];
		}
		
		public char getChar(object key, char defaultValue)
		{
			// A missing key or a value of any other type yields defaultValue, so this getter does
			// not throw on the stored value.
			object o = this[key];
			if (o is char) {
				return (char) o;
			}
			return defaultValue;
			
		}
		
		public int size()
		{
			return Count;
		}
		
		public void remove(object v)
		{
			base.Remove (v);
		}
		
		public bool containsKeyLong (long value)
		{
			return base.ContainsKey (value);
		}
		
		public bool containsKeyInt (int value)
		{
			return base.ContainsKey (value);
		}
				
		public void setCharChar(char key, char value)
		{
			this[key] = value;
		}
		
		public void setCharObject(char key, object value)
		{
			this[key] = value;
		}
		
	}
}
