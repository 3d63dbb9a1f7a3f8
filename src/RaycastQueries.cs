/*
 * Delegate signatures for raycast calls that take a distance and a layer mask and return a hit
 * flag with an out hit, all hits, or 2D hits.
 */
using UnityEngine;

internal delegate bool RaycastHitQuery(Ray ray, out RaycastHit hit, float distance, int layerMask);

internal delegate RaycastHit[] RaycastAllQuery(Ray ray, float distance, int layerMask);

internal delegate RaycastHit2D Raycast2DPairQuery(Vector2 origin, Vector2 direction, float distance, int layerMask);

/// <summary>
/// Takes a 3D Ray yet returns 2D hits, unlike the origin-and-direction form above it.
/// </summary>
internal delegate RaycastHit2D[] RaycastHit2DQuery(Ray ray, float distance, int layerMask);
