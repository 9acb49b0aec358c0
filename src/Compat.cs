/*
 * Finds another add-on's animation types, methods and the player's animator field by name at
 * startup, and caches them in static fields. If every lookup succeeds, it installs BeforeRefresh
 * as a Harmony prefix on the service's Refresh(Player) method. If any lookup fails, it logs the
 * error and patches nothing. The patch is installed only after every member is cached, so the
 * prefix never runs before its lookups are filled.
 */
using System;
using System.Reflection;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

[BepInPlugin("local.combospear.dualmastery.compat", "ComboSpear DualMastery Compat", "0.1.0")]
[BepInDependency("balrond.astafaraios.BalrondDualMastery", BepInDependency.DependencyFlags.HardDependency)]
[BepInDependency("andythedemon.combospear", BepInDependency.DependencyFlags.HardDependency)]
public sealed partial class Compat : BaseUnityPlugin
{
    /// <summary>
    /// These are static so the static prefix can use the cached lookups without a plugin instance.
    /// </summary>
    static MethodInfo resolvePair, resolveOwner, release, getComponent;
    static FieldInfo animatorField;
    static Type leaseType;
    static ManualLogSource log;
    static bool warned, reported;

    void Awake()
    {
        log = Logger;
        try
        {
            var service = AccessTools.TypeByName("Balrond.DualMastery.Assets.AnimationControllerService");
            leaseType = AccessTools.TypeByName("Balrond.DualMastery.Assets.AnimatorLease");
            var pair = AccessTools.TypeByName("Balrond.DualMastery.Assets.PairedAnimationState");
            var owner = AccessTools.TypeByName("Balrond.DualMastery.Compatibility.ExternalAnimationCompatibility");
            var player = AccessTools.TypeByName("Player");
            // Lookups match exact parameter types, so an overload with a different signature
            // yields null here.
            resolvePair = AccessTools.Method(pair, "Resolve", new[] { player });
            resolveOwner = AccessTools.Method(owner, "Resolve", new[] { player, typeof(bool) });
            release = AccessTools.Method(service, "ReleaseOwnController", new[] { leaseType, typeof(Animator), typeof(bool) });
            animatorField = AccessTools.Field(player, "m_animator");
            getComponent = typeof(Component).GetMethod("GetComponent", new[] { typeof(Type) });
            var refresh = AccessTools.Method(service, "Refresh", new[] { player });
            // Any null stops the setup before patching, so the prefix is never installed with
            // missing members. The exception lands in the catch below and is only logged.
            if (resolvePair == null || resolveOwner == null || release == null || animatorField == null || getComponent == null || refresh == null)
                throw new Exception("Expected mod methods missing");
            new Harmony("local.combospear.dualmastery.compat")
                .Patch(refresh, new HarmonyMethod(typeof(Compat), nameof(BeforeRefresh)));
            Logger.LogInfo("Compatibility patch installed.");
        }
        catch (Exception ex) { Logger.LogError(ex); }
    }

    // Returning false skips Refresh, keeping another add-on's animation; a failure lets it run.
    static bool BeforeRefresh(object __instance, object __0)
    {
        try
        {
            if (resolvePair.Invoke(null, new[] { __0 }) != null || resolveOwner.Invoke(null, new[] { __0, false }) == null)
                return true;
            var animator = animatorField.GetValue(__0);
            var lease = getComponent.Invoke(animator, new object[] { leaseType });
            if (lease != null)
                release.Invoke(__instance, new[] { lease, animator, true });
            if (!reported)
            {
                reported = true;
                log.LogInfo("Kept another add-on's animation from the refresh.");
            }
            return false;
        }
        catch (Exception ex)
        {
            if (!warned)
            {
                warned = true;
                log.LogWarning(ex);
            }
            return true;
        }
    }
}
