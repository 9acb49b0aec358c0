// The start: plays the plug-in loader and the dual-wield add-on. Arguments: paired, owned.
#:project src/Compat.csproj
#:property PublishAot=false
using Balrond.DualMastery.Assets;
using Balrond.DualMastery.Compatibility;
using UnityEngine;

new GameObject().AddComponent<Compat>();
var body = new GameObject();
var player = body.AddComponent<Player>();
player.m_animator = body.AddComponent<Animator>();
var service = new AnimationControllerService();
// With no lease on the animator's object yet, this first Refresh adds an AnimatorLease.
service.Refresh(player);
if (args.Contains("paired"))
    body.AddComponent<PairedAnimationState>();
if (args.Contains("owned"))
    ExternalAnimationCompatibility.Resolve(player, true);
// This runs again after the optional flags, and Refresh adds a lease only when none is present.
service.Refresh(player);
// Prints Released only if no AnimatorLease remains on the animator's object.
Console.WriteLine(player.m_animator.GetComponent(typeof(AnimatorLease)) == null ? "Released." : "Leased.");
