/*
 * Keeps MySqlParameter objects in list order while a Hashtable indexes them by ParameterName for
 * lookup through the string indexer. Add, Insert and the index setter record a name only when it
 * is absent, so when names repeat, the earliest-recorded parameter answers lookups.
 */
using System;
using System.Collections;

namespace MySql.Data.MySqlClient

{
	public class ArrayListHash : ArrayList
	{
		/// <summary>
		/// Name to parameter; holds one entry per distinct name, while the list may hold
		/// duplicates.
		/// </summary>
		private Hashtable ht = new Hashtable();

    public override int Add(object value)
		{
			MySqlParameter parm = value as MySqlParameter;
			if (!ht.ContainsKey(parm.ParameterName)) 
        ht.Add(parm.ParameterName, parm);
      return base.Add (value);
    }

    public override void Clear()
    {
      // Clearing both together keeps the name table from referencing parameters no longer listed.
      ht.Clear();
      base.Clear ();
    }

    public override int IndexOf(object value)
    {
      return base.IndexOf (value);
    }

    public override void Insert(int index, object value)
    {
      MySqlParameter parm = value as MySqlParameter;
			if (!ht.ContainsKey(parm.ParameterName)) 
        ht.Add(parm.ParameterName, parm);
      base.Insert (index, value);
    }

    public override void Remove(object obj)
    {
      MySqlParameter parm = obj as MySqlParameter;
      // The name leaves the lookup only with the parameter it holds, not with a later duplicate.
      if (ht[parm.ParameterName] == parm) 
				ht.Remove(parm.ParameterName);
      base.Remove (obj);
    }

    public object this[string key]
    {
			get
			{
				// An unknown name yields null rather than throwing.
				if (ht.ContainsKey(key))
					return ht[key];
				return null;
			}
    }

    public override object this[int index] 
    {
      get { return base [index];}
      set { 
        // The replaced parameter's name leaves the lookup table with it, if it held that name.
        MySqlParameter old = (MySqlParameter)base[index];
        if (ht[old.ParameterName] == old)
          ht.Remove(old.ParameterName);
        MySqlParameter parm = value as MySqlParameter;
				if (!ht.ContainsKey(parm.ParameterName)) 
          ht.Add(parm.ParameterName, parm);
        base [index] = value;
      }
    }

  }
}
