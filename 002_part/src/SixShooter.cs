/*
 * Projectile weapon with no members of its own, inheriting ProjectileWeapon unchanged.
 */
using UnityEngine;

public class SixShooter : ProjectileWeapon
{
}
