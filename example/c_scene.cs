// The scene, as the Unity scene file held it: the root with c_main, the heads and the eleven rooms,
// the scripts on their objects and their fields filled. A field that the scene does not set here gets
// the object of the same name in its room (the same object for every script of the room), made on
// first use. Art and sound are blank placeholders: a Sprite or an AudioClip with a name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every object at start, room by room. The static fields hold the room being built, so
/// f_get, f_target and f_add work only inside a builder that f_room runs.
/// </summary>
public static class c_scene
{
    // the gazel's clips by their index in C_Lang.ml_actionMadamGazel
    static readonly string[] ml_gazelClips = { "doctor", "taxi", "fireman", "library", "pilot", "roadRepair", "windowcleaner", "astronavt", "iceCream" };
    /// <summary>
    /// Shared by name across all rooms and never cleared here, so every field or renderer that asks
    /// for the same name gets one Sprite.
    /// </summary>
    static readonly Dictionary<string, Sprite> md_sprites = new Dictionary<string, Sprite>();
    static c_main mc_main;
    static GameObject ob_room;
    static Dictionary<string, GameObject> md_obj;
    static List<MonoBehaviour> ml_scripts;
    static int p_slot;

    public static c_main f_build()
    {
        // Reset comes before any object is made, since each new GameObject adds itself to
        // Engine.objects.
        Engine.Reset();
        var root = new GameObject("main");
        mc_main = root.AddComponent<c_main>();
        var sound = root.AddComponent<C_Sound>();
        // One C_Lang per language, five in all, on the root. Each gets the nine gazel clips named
        // with its language, as "RUS taxi", each 1.5 seconds long.
        foreach (C_Enums.me_Local local in Enum.GetValues(typeof(C_Enums.me_Local)))
        {
            var lang = root.AddComponent<C_Lang>();
            lang.me_local = local;
            foreach (var clip in ml_gazelClips)
                lang.ml_actionMadamGazel.Add(new AudioClip { name = local + " " + clip, length = 1.5f });
            sound.ml_lang.Add(lang);
        }
        var heads = new GameObject("heads");
        mc_main.ob_PlayerHeadMainFolder = heads;
        mc_main.ob_pointStartPosHead = f_child(heads, "pointStartPosHead", 7, -4);
        foreach (var head in new[] { "Pig", "Hippo", "Cat", "Enot", "Dog", "Geraf" })
            typeof(c_main).GetField("ob_head" + head).SetValue(mc_main, f_child(heads, "head" + head, 7, -4));

        // This order is also the order of the objects in Engine.objects, and so the order in which
        // a tap by name searches.
        f_room("firstPage", f_firstPage);
        f_room("scoolRoom", f_scoolRoom);
        f_room("fireMan", f_fireMan);
        f_room("pilot", f_pilot);
        f_room("doctor", f_doctor);
        f_room("windowcleaner", f_windowcleaner);
        f_room("astronavt", f_astronavt);
        f_room("taxi", f_taxi);
        f_room("roadRepair", f_roadRepair);
        f_room("iceCream", f_iceCream);
        f_room("library", f_library);
        return mc_main;
    }

    static void f_firstPage()
    {
        var page = f_add<c_firstPage>(ob_room);
        page.aud_fon = ob_room.AddComponent<AudioSource>();
        page.aud_fon.clip = new AudioClip { name = "music" };
        var play = f_target("buttonPlay");
        f_add<c_transforTapUniversal>(play).ob_main = play;
        f_target("flags");
        // The flag targets go under ob_flags, an object apart from the "flags" target. Hiding
        // ob_flags makes them untappable, since activeInHierarchy follows the parent.
        page.ob_flags = f_get("ob_flags");
        foreach (var lang in new[] { "langEn", "langFr", "langSp", "langPt", "langRus" })
            f_target(lang).transform.parent = page.ob_flags.transform;
        page.ob_flags.SetActive(false);
        page.buttonAud = f_target("buttonAudOff").AddComponent<SpriteRenderer>();
        page.buttonAud.sprite = f_sprite("spr_audOn");
        foreach (var store in new[] { "new", "butonPsv", "buttonRate", "buttonPro" })
            f_target(store);
        var finger = f_add<c_finger>(ob_room);
        finger.ob_finger1 = f_comp<SpriteRenderer>("ob_finger1");
        finger.ob_circle1 = f_comp<SpriteRenderer>("ob_circle1");
        finger.ob_finger1.enabled = finger.ob_circle1.enabled = false;
    }

    static void f_scoolRoom()
    {
        f_add<c_scoolroom>(ob_room);
        // This gives the gazel's object an Animator. The students' animators sit on their tap
        // targets instead.
        f_comp<Animator>("ob_gazel");
        foreach (var prof in ml_gazelClips)
            f_target(prof);
        foreach (var student in new[] { "hippo", "dog", "cat", "geraf", "enot", "pig" })
            f_target(student).AddComponent<Animator>();
    }

    static void f_fireMan()
    {
        var fireman = f_add<c_fireman>(ob_room);
        var anim = f_comp<Animator>("anim_fireMan");
        anim.AddEvent("waterOff", 0.5f, "f_waterOff");
        // The script sits on the animator's own object, where Unity sends animation events such as
        // f_waterOff. It gets c_fireman by hand, since f_fill sets no field whose type is a
        // script.
        f_add<c_firemanForWater>(anim.gameObject).mc_fireman = fireman;
        for (int i = 1; i <= 5; i++)
            f_comp<SpriteRenderer>("ob_fire" + i);
        f_target("col for FireMan");
    }

    static void f_pilot()
    {
        var pilot = f_add<c_pilot>(ob_room);
        f_at("ob_startPos", 4, 0);
        f_at("ob_endPos", -4, 0);
        f_at("ob_bgUpPoint", 0, -1);
        f_at("ob_bgDownPoint", 0, 1);
        for (int i = 1; i <= 3; i++)
            f_at("ob_poinPlain" + i, i - 2, 0.5f);
        f_at("ob_poinOutBldng", 6, -4);
        for (int i = 1; i <= 9; i++)
            pilot.l_playerForBldg.Add(f_at("passenger" + i, 6, -4));
        pilot.player1 = pilot.l_playerForBldg[0];
        pilot.player2 = pilot.l_playerForBldg[1];
        pilot.player3 = pilot.l_playerForBldg[2];
    }

    static void f_doctor()
    {
        // Two c_doctor scripts, one per target. Both are filled from the same room dictionary, so
        // they share every object a field names.
        f_add<c_doctor>(f_target("shtora"));
        f_add<c_doctor>(f_target("knopka"));
        f_comp<Animator>("anim_helpDoor");
        f_at("ob_palyerHead2", 3, -3);
    }

    static void f_windowcleaner()
    {
        var wc = f_add<c_windowcleaner>(ob_room);
        f_target("wc_window");
        f_comp<Animator>("ob_palyer");
        var cloud = f_comp<Animator>("ob_cloud");
        cloud.AddEvent("rain", 0.1f, "f_endGameNo");
        cloud.AddEvent("rain", 3, "f_endGameYes");
        f_add<c_wcCloud>(cloud.gameObject).mc_wcScr = wc;
        f_at("ob_cloudStart", 5, 4);
        f_at("ob_cloudEnd", 4.5f, 4);
        f_at("ob_poinInBldng", 3, 0);
        f_at("ob_poinOutBldng", 6, -4);
        for (int i = 1; i <= 6; i++)
            wc.l_playerForBldg.Add(f_comp<Animator>("person" + i).gameObject);
        wc.p_inBldng = wc.l_playerForBldg[0];
    }

    static void f_astronavt()
    {
        var astr = f_add<c_astronavt>(ob_room);
        for (int i = 1; i <= 7; i++)
        {
            // The first lava is named "Lava" and fills anim_lava. The others are lava2 to lava7
            // and fill anim_lava2 to anim_lava7.
            var lava = f_target(i == 1 ? "Lava" : "lava" + i).AddComponent<Animator>();
            lava.AddEvent("lava", 1, "f_endGameYes");
            f_add<c_lava>(lava.gameObject).mc_astr = astr;
            typeof(c_astronavt).GetField(i == 1 ? "anim_lava" : "anim_lava" + i).SetValue(astr, lava);
        }
        f_comp<Animator>("ob_kometa");
        // The start points come from f_get and are placed inside f_flyer. The end points are fixed
        // here, before the flyer's own tap target is made.
        astr.ob_roket = f_flyer("roket", f_get("ob_pointRoketStart"), f_at("ob_pointToroket", 3, -2), f_at("ob_pointToroket2_1", -1, -2));
        astr.ob_ufo = f_flyer("ufo", f_get("ob_pointUfoStart"), f_at("ob_pointUfo", 6, -3), f_at("ob_pointUfo2", 2, -3));
    }

    // the rocket or the ufo: a tap target that flies from its start, through two points, back to its start
    static GameObject f_flyer(string tag, GameObject start, GameObject end, GameObject point2)
    {
        var flyer = f_target(tag);
        // The start point takes the flyer's grid place, so the flight ends where it began.
        start.transform.position = flyer.transform.position;
        var fly = f_add<c_astrFlyObg>(flyer);
        fly.ob_mainFly = flyer;
        fly.ob_start = start;
        fly.ob_end = end;
        fly.ob_pointToroket2_1 = point2;
        return flyer;
    }

    static void f_taxi()
    {
        foreach (var target in new[] { "rul", "light" })
        {
            var taxi = f_add<c_taxi>(f_target(target));
            for (int i = 1; i <= 3; i++)
                taxi.ml_audio.Add(f_comp<AudioSource>("radio" + i));
        }
        f_get("ob_lightOn").SetActive(false);
    }

    static void f_roadRepair()
    {
        // the valve's script runs the room; the one on col2 only takes its taps (a disabled script still gets
        // OnMouseDown), so that leaving waits for the endGame that the valve clears
        var valve = f_add<c_repairRoad>(f_target("col"));
        f_add<c_repairRoad>(f_target("col2")).enabled = false;
        foreach (var light in new[] { "lightRed", "lightYelow", "lightGreen" })
            f_target(light);
        var water = f_comp<Animator>("ob_water");
        water.AddEvent("w2", 0.5f, "f_endGameYes");
        f_add<c_waterRR>(water.gameObject).mc_repairRoad = valve;
    }

    static void f_iceCream()
    {
        var ice = f_add<c_iceCream>(f_target("iceCream"));
        // The umbrella's script sits on a target named "GameObject". Both c_iceCream scripts share
        // one c_iceDady.
        var umbrella = f_add<c_iceCream>(f_target("GameObject"));
        var pig = f_comp<Animator>("ob_dadayPig");
        pig.AddEvent("p-ice cream", 0, "f_endGameNo");
        pig.AddEvent("p-ice cream", 1, "f_dadyRotate");
        pig.AddEvent("dadyCome", 0.2f, "f_endGame");
        var dady = f_add<c_iceDady>(pig.gameObject);
        dady.ob_dady = pig.gameObject;
        dady.ob_palyer = f_comp<Animator>("ob_sellerIceCream").gameObject;
        dady.mainIcCr_scr = ice;
        ice.dadyScr = umbrella.dadyScr = dady;
        f_comp<Animator>("ob_umbrella");
        f_at("ob_dadyStart", -2, -4);
        f_at("ob_dadyPointOut", -1, -4);
    }

    static void f_library()
    {
        var librarian = f_comp<Animator>("ob_player");
        librarian.AddEvent("takes the book", 0.5f, "f_BookStampSwitchOff");
        librarian.AddEvent("takes the book", 0.5f, "f_BookSwitchOn");
        librarian.AddEvent("takes the book", 2.5f, "f_endGame");
        librarian.AddEvent("puts a stamp", 1, "f_StampSwitchOff");
        librarian.AddEvent("puts a stamp 1", 2, "f_BookSwitchOff");
        librarian.AddEvent("puts a stamp 1", 2, "f_BookStampSwitchOn");
        librarian.AddEvent("puts a stamp 2", 0.5f, "f_StampSwitchOn");
        librarian.AddEvent("puts a stamp 2", 1, "f_endGame");
        // C_Book sits on the librarian's object, where Unity sends the events above. f_fill gives
        // its renderer fields objects named msr_book, msr_stamp and msr_bookStamp.
        var book = f_add<C_Book>(librarian.gameObject);
        foreach (var target in new[] { "coliderBook", "coliderShtamp" })
        {
            var library = f_add<c_library>(f_target(target));
            library.mc_book = book;
            for (int i = 1; i <= 3; i++)
                library.ml_audio.Add(f_comp<AudioSource>("sound" + i));
        }
        f_comp<Animator>("ob_lamp");
    }

    // a room: its objects, the menu button in every room but the first page, then the fields filled
    static void f_room(string name, Action f_objects)
    {
        ob_room = new GameObject(name);
        md_obj = new Dictionary<string, GameObject>();
        ml_scripts = new List<MonoBehaviour>();
        p_slot = 0;
        // c_main must have a public field named ob_ plus the room's name, as ob_fireMan.
        typeof(c_main).GetField("ob_" + name).SetValue(mc_main, ob_room);
        if (name != "firstPage")
            f_add<c_buttonMenu>(f_target("menu"));
        f_objects();
        // Filling waits until the builder has run, so fields the builder set by hand are kept and
        // the objects it named are reused.
        foreach (var script in ml_scripts)
            f_fill(script);
        // Hiding the room last also hides every object made under it, including those made by the
        // fill.
        ob_room.SetActive(name == "firstPage");
    }

    static void f_fill(MonoBehaviour script)
    {
        // Only public instance fields are filled. A value type such as bool is never null, so it
        // is left as it is.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            // Any field that already holds a value is kept.
            if (field.GetValue(script) != null)
                continue;
            // A GameObject field gets the room's object of the field's name, and a Sprite field
            // gets the shared sprite of that name. A component that is not a script comes from
            // that object: for C_Book, msr_book gets a SpriteRenderer on an object named msr_book.
            // Script fields stay null.
            if (type == typeof(c_main))
                field.SetValue(script, mc_main);
            else if (type == typeof(GameObject))
                field.SetValue(script, f_get(field.Name));
            else if (type == typeof(Sprite))
                field.SetValue(script, f_sprite(field.Name));
            else if (type.IsSubclassOf(typeof(Component)) && !type.IsSubclassOf(typeof(MonoBehaviour)))
                field.SetValue(script, f_comp(field.Name, type));
        }
    }

    static T f_add<T>(GameObject go) where T : MonoBehaviour
    {
        var script = go.AddComponent<T>();
        // Only scripts added through here are filled; a component added straight with AddComponent
        // is not.
        ml_scripts.Add(script);
        return script;
    }

    static GameObject f_child(GameObject parent, string name, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // the room's object of that name, made on first use
    static GameObject f_get(string name)
    {
        // One dictionary per room: within a room a name always gives the same object, while
        // another room gets its own object of that name.
        if (!md_obj.ContainsKey(name))
            md_obj[name] = f_child(ob_room, name, 0, 0);
        return md_obj[name];
    }

    static GameObject f_at(string name, float x, float y)
    {
        var go = f_get(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static T f_comp<T>(string name) where T : Component => (T)f_comp(name, typeof(T));

    static Component f_comp(string name, Type type)
    {
        var go = f_get(name);
        // An existing component of the type is reused. An audio source with no clip gets a
        // one-second clip named after its object, and a sprite renderer with no sprite gets the
        // shared sprite of that name.
        var comp = go.GetComponent(type) ?? go.AddComponent(type);
        if (comp is AudioSource audio && audio.clip == null)
            audio.clip = new AudioClip { name = name, length = 1 };
        if (comp is SpriteRenderer renderer && renderer.sprite == null)
            renderer.sprite = f_sprite(name);
        return comp;
    }

    static Sprite f_sprite(string name)
    {
        if (!md_sprites.ContainsKey(name))
            md_sprites[name] = new Sprite { name = name };
        return md_sprites[name];
    }

    // a tap target, named and tagged alike, in the next free place of the room's grid
    static GameObject f_target(string name)
    {
        // The grid has five columns 3 apart, from x -6 to 6, and rows 2 apart, going down from y
        // 3. Slot 0 is at (-6, 3) and slot 7 at (0, 1). These gaps are wider than the unit square
        // the stub's Raycast tests.
        var go = f_at(name, -6 + 3 * (p_slot % 5), 3 - 2 * (p_slot / 5));
        // Name and tag are the same, so a tap command finds the target by either.
        go.tag = name;
        go.AddComponent<Collider>();
        p_slot++;
        return go;
    }
}
