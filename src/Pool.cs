/*
 * Preallocates a fixed number of copies of one prefab and hands out the first copy that the
 * prefab's IPoolable component reports as usable; the pool never grows. Awake registers the pool
 * in GamePool under the prefab's name, but ReleaseObject returns null until this pool's own Start
 * has filled the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Pool : MonoBehaviour{

	 List<GameObject> _pool;
     public GameObject pooledGameObject;

     Action<GameObject> _onReuse;
     Action<GameObject> _onFree;
     public int size;

	 Func<GameObject,bool> _canUse;

     protected void Awake()
     {
         _pool = new List<GameObject>();

         GamePool.Set(pooledGameObject.name, this);


     }

     protected void Start()
     {
         // The callbacks come from the prefab's component rather than from each copy's, so they
         // act through their GameObject argument. A prefab without IPoolable makes Start throw and
         // leaves the pool empty.
         var poolable = pooledGameObject.GetComponent<IPoolable>();

         if (poolable != null)
         {
             _onReuse = poolable.Reuse;
             _canUse = poolable.CanUse;
             _onFree = poolable.Free;
         }
         else
         {
             throw new Exception("Pooled Object must have component which is IPoolable");
         }
         _pool = new List<GameObject>();

         for (int i = 0; i < size; i++)
         {
             var g = Instantiate(pooledGameObject);
             g.transform.parent = transform;
             // Every copy starts in the freed state, parented under the pool.
             _onFree(g);
             _pool.Add(g);
         }
     }

     public GameObject ReleaseObject(Action<GameObject> beforeReuse)
     {
         // Scans in creation order: with size 3 and copy 0 busy, copy 1 is returned. beforeReuse
         // runs before the pool's own Reuse, and the method returns null when every copy is in
         // use.
         for (int i = 0; i < _pool.Count; i++)
         {
             if (_canUse(_pool[i]))
             {
                 if (beforeReuse != null)
                     beforeReuse(_pool[i]);

                 _onReuse(_pool[i]);
                 return _pool[i];
             }
         }
         return null;
     }

     public GameObject ReleaseObject()
     {
         return ReleaseObject(null);
     }

}
