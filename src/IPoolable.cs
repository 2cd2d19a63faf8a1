/*
 * Contract for pooled objects, where each method receives the GameObject to reuse, check or free.
 */
using UnityEngine;

public interface IPoolable
{
    void Reuse(GameObject go);
    bool CanUse(GameObject go);
    void Free(GameObject go);
}
