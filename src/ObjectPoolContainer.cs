/*
 * Wraps one item of any type with a Used flag that only Consume sets and only Release clears.
 */
using UnityEngine;

public class ObjectPoolContainer<T>  {

    T item;

    public bool Used
    {
        get; 
        private set;
    }

    public void Consume()
    {
        this.Used = true;
    }

    public T Item
    {
        get
        {
            return this.item;
        }
        set
        {
            this.item = value;
        }
    }

    public void Release()
    {
        this.Used = false;
    }


   
  
}
