/*
 * Static helpers for shuffling lists and child order, detecting multi-touch on mobile, and testing
 * whether a ray from the mouse through the main camera hits a given GameObject or Collider. Every
 * public raycast overload funnels into one of two private cores that take a match function: one
 * checks only the nearest hit, the other checks all hits along the ray. Camera.main must exist for
 * any raycast helper.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public static class Util
{
    public static void Shuffle<T>(IList<T> items)
    {
        // Fisher–Yates shuffle in place: n walks down from Count-1 to 1, and each slot swaps with
        // a random index in 0..n inclusive, hence n + 1 because the int Range excludes its
        // maximum. Lists of 0 or 1 items stay unchanged.
        int n = items.Count;
        while (n-- > 1)
        {
            int k = UnityEngine.Random.Range(0, n + 1);
            T temp = items[n];
            items[n] = items[k];
            items[k] = temp;
        }
    }

    public static void Shuffle(Transform itemContainer)
    {
        int n = itemContainer.childCount;
        while (n-- > 1)
        {
            int k = UnityEngine.Random.Range(0, n + 1);
            // Both children are fetched before moving either, because moving chosen to n shifts
            // the siblings between. With k=0, n=2 and children A,B,C: A moves to 2 giving B,C,A,
            // then C moves to 0 giving C,B,A.
            Transform chosen = itemContainer.GetChild(k);
            Transform current = itemContainer.GetChild(n);
            chosen.SetSiblingIndex(n);
            current.SetSiblingIndex(k);
        }
    }

    public static bool IsTouchCountGreaterOne()
    {
        // True only on Android or iOS players with more than one touch; the editor and other
        // platforms always return false.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Check to prevent pinch gesture
            if (Input.touchCount > 1)
                return true;
        }
        return false;
    }

    static bool DoRaycastFromMouse(UnityEngine.Object target, out RaycastHit raycastHit, Func<RaycastHit, UnityEngine.Object, bool> matchFn, float maxDistance = float.MaxValue, int layerMask = Physics.DefaultRaycastLayers)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only the nearest hit is tested, so a target behind another collider returns false.
        // raycastHit still holds that nearest hit when the match fails.
        if (Physics.Raycast(ray, out raycastHit, maxDistance, layerMask) && matchFn(raycastHit, target))
        {
            return true;
        }

        return false;
    }

    public static bool DoRaycastFromMouse(GameObject target, out RaycastHit raycastHit, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        return DoRaycastFromMouse(target, out raycastHit, RaycastHitByGameObject, maxDistance, layerMask);
    }

    public static bool DoRaycastFromMouse(Collider collider, out RaycastHit raycastHit, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        return DoRaycastFromMouse(collider, out raycastHit, RaycastHitByCollider, maxDistance, layerMask);
    }

    public static bool DoRaycastFromMouse(GameObject target, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        RaycastHit raycastHit;
        return DoRaycastFromMouse(target, out raycastHit, RaycastHitByGameObject, maxDistance, layerMask);
    }

    public static bool DoRaycastFromMouse(Collider collider, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        RaycastHit raycastHit;
        return DoRaycastFromMouse(collider, out raycastHit, RaycastHitByCollider, maxDistance, layerMask);
    }

    static bool RaycastHitByGameObject(RaycastHit rh, UnityEngine.Object obj)
    {
        // Matches when the hit collider sits on target itself.
        return rh.collider.gameObject == obj;
    }

    static bool RaycastHitByCollider(RaycastHit rh, UnityEngine.Object obj)
    {
        return rh.collider == obj;
    }

    static bool DoRaycastFromMouseAll(UnityEngine.Object target, out RaycastHit[] raycastHits, Func<RaycastHit, UnityEngine.Object, bool> matchFn, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Any hit along the ray may match, so occluded targets still count; raycastHits holds
        // every hit whatever the result.
        raycastHits = Physics.RaycastAll(ray, maxDistance, layerMask);
        foreach (RaycastHit rh in raycastHits)
        {
            if (matchFn(rh, target))
                return true;
        }
        return false;
    }

    public static bool DoRaycastFromMouseAll(GameObject target, out RaycastHit[] raycastHits, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        return DoRaycastFromMouseAll(target, out raycastHits, RaycastHitByGameObject, maxDistance, layerMask);
    }

    public static bool DoRaycastFromMouseAll(Collider collider, out RaycastHit[] raycastHits, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        return DoRaycastFromMouseAll(collider, out raycastHits, RaycastHitByCollider, maxDistance, layerMask);
    }

    public static bool DoRaycastFromMouseAll(GameObject target, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        RaycastHit[] raycastHits;
        return DoRaycastFromMouseAll(target, out raycastHits, RaycastHitByGameObject, maxDistance, layerMask);
    }

    public static bool DoRaycastFromMouseAll(Collider collider, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers)
    {
        RaycastHit[] raycastHits;
        return DoRaycastFromMouseAll(collider, out raycastHits, RaycastHitByCollider, maxDistance, layerMask);
    }

    public static void StageComplete(UnityAction onComplete, bool isFinalStep)
    {
        // Runs onComplete immediately and synchronously.
        onComplete();
    }
}
