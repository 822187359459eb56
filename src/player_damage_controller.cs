/*
 * Tracks how much damage the player and the base have taken, reports both totals to the in-game
 * GUI by SendMessage and drives a red damage overlay image. Start applies any chosen armour as
 * negative starting damage and caches the GUI object. make_damage accepts one hit, then ignores
 * further hits until the healed coroutine reopens the window after healed_time. Hits of 12 or more
 * override that cooldown. Either total reaching 100 marks the player dead and tells the GUI.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class player_damage_controller : MonoBehaviour
{
    /// <summary>
    /// Damage taken so far. Armour makes it start negative, and the player dies at 100 or more.
    /// </summary>
    private float overall_damage;
    private float base_damage_overall;
    private bool can_damage;
    private bool is_player_dead;
    /// <summary>
    /// Original overlay colour, kept so that only its alpha changes later.
    /// </summary>
    private float r, g, b;
    public GameObject glow_Effect;
    public Transform glow_position;
    public Image damage_shower_texture;
    public GameObject scraths, ingame_panel, ragdol_player;
    private GameObject gui_obj;
    private int level_no;
    private float healed_time;
    /// <summary>
    /// The running healed coroutine, or null when no cooldown is pending.
    /// </summary>
    private Coroutine healed_routine;
    void Start()
    {

        int armour_selected = PlayerPrefs.GetInt("armour_selected");



        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset selection counts as armour
        // 0.
        if (armour_selected != -1)
        {
            // Example: armour 2 gives -(100 + 40) = -140, so 240 damage is needed to reach 100.
            overall_damage = -(100 + (armour_selected * 20));
            int shield_item = PlayerPrefs.GetInt("shield_" + armour_selected);
            shield_item -= 1;
            // The shield count is decremented but never stored below 0.
            if (shield_item >= 0)
            {
                PlayerPrefs.SetInt("shield_" + armour_selected, shield_item);

            }
            else
            {
                PlayerPrefs.SetInt("shield_" + armour_selected, 0);
            }

            // Resetting to -1 means the armour applies to this session only.
            PlayerPrefs.SetInt("armour_selected", -1);
        }
        else { overall_damage = 0; }



        can_damage = true;

        if (damage_shower_texture != null)
        {
            damage_shower_texture.enabled = true;
            r = damage_shower_texture.color.r;
            g = damage_shower_texture.color.g;
            b = damage_shower_texture.color.b;
        }

        if (GameObject.FindGameObjectWithTag("ingamegui") != null)
        {
            gui_obj = GameObject.FindGameObjectWithTag("ingamegui");
        }

        level_no = GameManager.level_no;

        // Higher levels shorten the cooldown. Level 10 gives 0.7 s, and level 20 gives 0.2, which
        // is clamped to 0.3.
        healed_time = 1.2f - (level_no * 0.05f);
        healed_time = Mathf.Clamp(healed_time, 0.3f, 1.2f);

        show_damage();
    }

    void Update()
    {
        // While time is nearly stopped, the overlay is hidden.
        if (Time.timeScale < 0.1f)
        {
            if (damage_shower_texture.color.a > 0f)
            {
                damage_shower_texture.color = new Vector4(r, g, b, 0);
            }
        }

        // The overlay fades only during the cooldown. Each frame alpha moves 5% toward 0, for
        // example 1 to 0.95 to 0.9025.
        if (!can_damage & (damage_shower_texture != null))
        {
            if (!is_player_dead)
            {
                damage_shower_texture.color = new Vector4(r, g, b, (Mathf.Lerp(damage_shower_texture.color.a, 0, 0.05f)));
            }


        }
    }


    public void make_damage(float current_damage)
    {
        // The glow effect spawns only for hits above 6.
        if (glow_Effect && current_damage > 6)
        {
            Instantiate(glow_Effect, glow_position.position, glow_position.rotation);
        }



        // A heavy hit cancels the pending heal and reopens the window, so it always counts, and it
        // shows the overlay at full opacity.
        if (current_damage >= 12)
        {
            if (healed_routine != null)
            {
                StopCoroutine(healed_routine);
                healed_routine = null;
            }
            can_damage = true;
            if (damage_shower_texture != null)
            {
                damage_shower_texture.enabled = true;
                damage_shower_texture.color = new Vector4(r, g, b, 1);
            }
        }


        if (can_damage)
        {
            if (!is_player_dead)
            {
                // Closing the window makes later small hits ignored until healed runs.
                can_damage = false;
                overall_damage += current_damage;

                if (overall_damage >= 100)
                {
                    is_player_dead = true;
                    damage_shower_texture.enabled = true;

                    if (GameObject.FindGameObjectWithTag("ingamegui") != null)
                    {
                        GameObject.FindGameObjectWithTag("ingamegui").SendMessage("player_dead");
                    }

                    Camera.main.SendMessage("play_player_killed_sound", SendMessageOptions.DontRequireReceiver);
                }


                if (damage_shower_texture != null)
                {
                    damage_shower_texture.enabled = true;
                }

                show_damage();
                healed_routine = StartCoroutine(healed());

            }
        }
    }

    /// <summary>
    /// Base damage has its own total with no cooldown. Crossing 100 notifies the GUI and plays the
    /// ship explosion once, guarded by is_player_dead.
    /// </summary>
    public void MakeBaseDamage(float base_damage)
    {
        base_damage_overall += base_damage;

        if (base_damage_overall >= 100 && !is_player_dead)
        {
            is_player_dead = true;
            if (GameObject.FindGameObjectWithTag("ingamegui") != null)
            {
                GameObject.FindGameObjectWithTag("ingamegui").SendMessage("player_dead");
            }

            if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
            {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_explosion_ship");
            }
        }
        show_base_damage();
    }

    public void kill_the_player()
    {
        scraths.SetActive(true);
        ingame_panel.SetActive(false);
        active_ragdol_player();
        StartCoroutine(active_ragdol_player());

    }


    /// <summary>
    /// Waits 0.25 s and spawns the ragdoll at the player start position from the env-tagged object.
    /// After 1.2 s it deals 1000 damage, which bypasses the cooldown and exceeds 100.
    /// </summary>
    IEnumerator active_ragdol_player()
    {
        yield return new WaitForSeconds(0.25f);

        Vector3 start_pos = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().player_start_pos.position;

        Instantiate(ragdol_player, start_pos, transform.rotation);

        yield return new WaitForSeconds(1.2f);

        make_damage(1000);
    }

    /// <summary>
    /// After healed_time, re-enables damage and hides the overlay. It resets alpha to 1 so the next
    /// hit shows it opaque.
    /// </summary>
    public IEnumerator healed()
    {

        yield return new WaitForSeconds(healed_time);
        can_damage = true;
        healed_routine = null;
        if (damage_shower_texture != null)
        {
            damage_shower_texture.enabled = false;
            damage_shower_texture.color = new Vector4(r, g, b, 1);
        }
    }


    public void show_damage()
    {
        if (gui_obj != null)
        {
            // Damage is truncated to int, so 37.8 is sent as 37 and armour values like -140 are
            // sent as they are.
            gui_obj.SendMessage("health_changes", (int)overall_damage);
        }
    }

    public void show_base_damage()
    {
        if (gui_obj != null)
        {
            gui_obj.SendMessage("health_changes_base", (int)base_damage_overall);
        }
    }

    public void use_medic_kit()
    {
        // This also discards any armour bonus, since it sets the total to 0 rather than lowering
        // it.
        overall_damage = 0;
        show_damage();
    }


}
