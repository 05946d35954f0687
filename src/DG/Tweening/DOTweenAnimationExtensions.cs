/*
 * Extension that checks whether a type equals or derives from another.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
        public static bool IsSameOrSubclassOf(this Type t, Type tBase)
        {
            // Equality is added because IsSubclassOf excludes it.
            return t.IsSubclassOf(tBase) || t == tBase;
        }
    }
}
