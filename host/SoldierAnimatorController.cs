// Stands in for the soldiers' animator controller asset (art, not written in the scripts): each
// frame it reads the Animator's parameters and plays the state the asset's transitions would.
// A state with a length plays through (or until the condition that played it stops holding) and
// then goes on to the state after it; from any other state the first row whose condition holds
// picks the state, or locomotion when none does.
// It runs after the scripts' Update, as the animator does, and makes one change a frame, so the
// scripts always see a state entered and then left before they change the parameters that would
// bring it back.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldierAnimatorController : MonoBehaviour
{
	const string Locomotion = "locomotion";

	// (only from this state, or null for any; condition; state played)
	static readonly (string from, Func<Animator, bool> when, string state)[] transitions =
	{
		// enemy_attacking_1: shooting_state ends in aim, which shoots again or crouches.
		("aim", a => !a.GetBool("shoot"), "crouch_state"),
		// enemy_movement2 and enemy_attacking_1: hit while idling (mover_speed 0.1) or moving.
		(null, a => a.GetBool("being_hit") && a.GetFloat("mover_speed") < 0.11f, "hit_state_2"),
		(null, a => a.GetBool("being_hit"), "hit_state"),
		(null, a => a.GetBool("being_react"), "first_reaction_state"),
		(null, a => a.GetBool("shoot"), "shooting_state"),
		(null, a => a.GetFloat("mover_speed") > 0f && a.GetFloat("mover_speed") < 0.11f, "idle_state"),
		// enemy_movement1.
		(null, a => a.GetBool("start_fire_for_pillar"), "firing_stand"),
		(null, a => a.GetBool("crouch"), "crouch_behind"),
		(null, a => a.GetBool("idle_pillar"), "idle_pillar"),
		(null, a => a.GetBool("scared_run") || a.GetBool("after_fire_simple_run"), "run"),
		// Stopping from a run at a firing spot, and firing again until told otherwise.
		("run", a => true, "firing_stand"),
		("firing_idle", a => true, "firing_stand"),
		(null, a => a.GetBool("look_here_there"), "look_here_there"),
		(null, a => a.GetBool("idle_look"), "idle_look"),
	};

	// State -> (length in seconds, state after it).
	static readonly Dictionary<string, (float length, string next)> timed = new Dictionary<string, (float, string)>
	{
		{ "hit_state", (0.6f, Locomotion) },
		{ "hit_state_2", (0.6f, Locomotion) },
		{ "first_reaction_state", (1f, Locomotion) },
		{ "shooting_state", (0.3f, "aim") },
		{ "crouch_state", (1.5f, Locomotion) },
		{ "idle_state", (2f, Locomotion) },
		{ "firing_stand", (0.5f, "firing_idle") },
		{ "crouch_behind", (1f, Locomotion) },
		{ "look_here_there", (3f, Locomotion) },
		{ "idle_look", (3f, Locomotion) },
	};

	Animator anim;
	string state = "";
	float enteredAt;
	Func<Animator, bool> enteredWhen;	// the condition that played the state, if a row did

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void LateUpdate()
	{
		if (timed.TryGetValue(state, out var t))
		{
			if (Time.time >= enteredAt + t.length || (enteredWhen != null && !enteredWhen(anim))) Enter(t.next, null);
			return;
		}
		foreach (var row in transitions)
			if ((row.from == null || row.from == state) && row.when(anim))
			{
				Enter(row.state, row.when);
				return;
			}
		Enter(Locomotion, null);
	}

	void Enter(string next, Func<Animator, bool> when)
	{
		if (next == state) return;
		enteredWhen = when;
		anim.Play(next);
		state = next;
		enteredAt = Time.time;
	}
}
