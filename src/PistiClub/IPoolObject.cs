/*
 * Lets a pooled object expose and replace its Prefab GameObject.
 */
using UnityEngine;

namespace PistiClub
{
    public interface IPoolObject
    {
        GameObject Prefab { get; set; }
    }
}
