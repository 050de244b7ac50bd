/*
 * Adds typed accessors over a Hashtable, each reading through the indexer, which yields null for
 * an absent key. Clone copies keys and values one level deep, cloning those that implement
 * ICloneable and sharing the rest.
 */
using System;
using System.Collections;
namespace xslfo.collections
{
	public class GenericMap : Hashtable
	{
		public GenericMap() : base()
		{
			
		}
		
		public GenericMap(GenericMap other) : base(other)
		{
			
		}
		
		public override System.Object Clone()
		{
			GenericMap clone = new GenericMap();

			foreach (DictionaryEntry entry in this)
			{
				object k = entry.Key;
				object v = entry.Value;

                if (entry.Key is ICloneable)
                {
                    ICloneable ic = (ICloneable)entry.Key;
                    k = ic.Clone();
                }

				if (entry.Key != null && entry.Value is ICloneable)
				{
					ICloneable ic = (ICloneable)entry.Value;
					v = ic.Clone();
				}
				clone.Add(k, v);
			}
			return  clone;
		}
		
		public int getInt(System.Object key)
		{
			// Unboxing needs the exact stored type: a missing key throws NullReferenceException,
			// and a boxed long or short stored here throws InvalidCastException.
			return (int) this[key];
		}
		
		public long getLong(System.Object key)
		{
			return (long) this[key];
		}
		
		public short getShort(System.Object key)
		{
			return (short) this[key];
		}

        public String getString(System.Object key)
        {
            // Unlike the numeric getters, a missing key returns null, though a non-string value
            // still throws InvalidCastException.
            return (String)this[key];
        }

        public void setString(System.String key, System.String value)
        {
            this[key] = value;
        }

		public void setObject(int key, System.Object value)
		{
			this[key] = value;
		}

		public void setObject(Object key, Object value)
		{
			this[key] = value;
		}

		public object getObject(int key)
		{
			Object o = this[key];
			return o;
		}
		
		public object getObject(System.String key)
		{
			object o = this[key];
			return o;
		}

		public object getObject(object key)
		{
			object o = this[key];
			return o;
		}
		
		public char getChar(object key, char defaultValue){
			object o = this[key];
			// A missing key or a value of any other type gives defaultValue rather than an
			// exception.
			if(o is char){
				return (char)o;
			}else{
				return defaultValue;
			}
		}

		public int size()
		{
			return this.Count;
		}
	}
}
