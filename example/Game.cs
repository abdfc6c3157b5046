// The host's part: starts the Menu scene, runs frames and turns the player's commands into taps
// and contacts, as the engine would pass them on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Turns console commands into the taps and contacts the engine would deliver. Start adds the
    /// scenes, loads Menu and runs a tenth of a second; Program then hands each line to Command,
    /// which splits it and lets Run dispatch on the first word. Show and Click both walk the live
    /// hierarchy through Shown, so a button's place in the listing is its place in draw order. Ram
    /// and Touch fake contacts by sending OnTriggerEnter to a trigger's object with a car's body
    /// collider, naming cars by their index in Cars().
    /// </summary>
    public static class Game
    {
        public static void Start()
        {
            Scenes.Register();
            SceneManager.LoadScene("Menu");
            Host.Run(0.1f);
        }

        /// <summary>Runs one command; false once the program should end.</summary>
        public static bool Command(string line)
        {
            // Repeated spaces are dropped and a blank line gives no words, so Run gets null; rest
            // rejoins the later words, so click Main Menu looks for "Main Menu".
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = string.Join(" ", words.Skip(1));
            try
            {
                return Run(words, rest);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // A number that won't parse or a car index outside Cars() ends here, e.g. drown 7
                // with four cars; returning true keeps the loop reading.
                Console.WriteLine($"can't do that: {line}");
                return true;
            }
        }

        static bool Run(string[] words, string rest)
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "screen":
                    Show();
                    break;
                case "click":
                    Click(rest);
                    break;
                case "wait":
                    Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                // With any other word count the guard fails and ram falls to default.
                case "ram" when words.Length == 5:
                    Ram(Cars()[int.Parse(words[1])], Cars()[int.Parse(words[2])], float.Parse(words[3], CultureInfo.InvariantCulture), words[4]);
                    break;
                case "drown":
                    Touch(Object.FindObjectOfType<WaterCollider>(), "water", rest);
                    break;
                case "plane":
                    Touch(Object.FindObjectOfType<Airplane>(), "jet", rest);
                    break;
                case "quit":
                    Host.Quit();
                    return false;
                default:
                    Console.WriteLine("commands: screen | click NAME | wait SECONDS | ram A B SPEED front|rear|left|right | drown N | plane N | quit");
                    break;
            }
            return true;
        }

        /// <summary>Live objects depth first, as they are drawn: later ones on top.</summary>
        static IEnumerable<GameObject> Shown()
        {
            // Yields a node, then each child's subtree in child order: parents before children,
            // earlier siblings before later ones.
            IEnumerable<GameObject> Walk(GameObject g) =>
                new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Walk(g.transform.GetChild(i).gameObject)));
            return Host.Roots.ToArray().SelectMany(Walk).Where(g => g.activeInHierarchy);
        }

        static CarHP[] Cars() => Object.FindObjectsOfType<CarHP>();

        /// <summary>The active UI, then what the cameras see: the trucks with the kit they carry, and the menu camera's heading.</summary>
        static void Show()
        {
            foreach (GameObject g in Shown().Where(g => g.transform is RectTransform))
            {
                if (g.GetComponent<Text>() is Text text) Console.WriteLine($"{g.name}: {text.text}");
                if (g.GetComponent<Slider>() is Slider slider) Console.WriteLine($"{g.name}: {slider.value}/{slider.maxValue}");
                if (g.GetComponent<Button>() is Button button) Console.WriteLine($"[{g.name}]" + (button.interactable ? "" : " (off)"));
            }
            // A bomb counts as a car's only while parented to that car, the same test
            // CarHP.HasBomb makes.
            var bomb = Object.FindObjectOfType<Bomb>();
            CarHP[] cars = Cars();
            for (int i = 0; i < cars.Length; i++)
                Console.WriteLine($"car {i} {cars[i].carNameEbobo} \"{cars[i].nameText.text}\"{(cars[i].alive ? "" : " out")}{(bomb && bomb.transform.parent == cars[i].transform ? " bomb" : "")}{Fitted(cars[i].GetComponent<DitalsHolder>())}");
            foreach (CarInMenu model in Object.FindObjectsOfType<CarInMenu>())
                Console.WriteLine($"model {model.name}{Fitted(model.ditalsHolder)}");
            foreach (CameraRotation camera in Object.FindObjectsOfType<CameraRotation>())
                Console.WriteLine($"camera heading {camera.transform.eulerAngles.y:0}");
        }

        static string Fitted(DitalsHolder kit)
        {
            // Only pieces active themselves and still directly under the kit's object count; with
            // none, Fitted adds nothing to the line.
            IEnumerable<GameObject> pieces = kit.frontBumper.Concat(kit.LBumper).Concat(kit.RBumper).Concat(kit.rearBumper)
                .Where(p => p.activeSelf && p.transform.parent == kit.transform);
            return pieces.Any() ? " kit " + string.Join(" ", pieces.Select(p => p.name)) : "";
        }

        /// <summary>The topmost active button with that name, or else with that label.</summary>
        static void Click(string name)
        {
            List<Button> buttons = Shown().Where(g => g.transform is RectTransform).Select(g => g.GetComponent<Button>()).Where(b => b).ToList();
            // A name match anywhere wins over a label match; LastOrDefault picks the one drawn
            // last, i.e. on top, and ?. covers buttons without a Text child.
            Button button = buttons.LastOrDefault(b => b.name == name) ?? buttons.LastOrDefault(b => b.GetComponentInChildren<Text>()?.text == name);
            if (button == null)
                Console.WriteLine($"no button {name}");
            else if (!button.interactable)
                Console.WriteLine($"{name} is off");
            else
            {
                // Invoke skips the interactable check, hence the test above.
                button.onClick.Invoke();
                Host.Frame();
            }
        }

        /// <summary>A is turned to hit that side of B at that speed; its attack trigger touches B's body.</summary>
        static void Ram(CarHP a, CarHP b, float speed, string side)
        {
            // A's heading becomes B's turned by this angle: rear or any unknown side gives 0, so A
            // faces the way B does; front 180, head on; left 90 turns A to face along B's right
            // axis, as a car coming at B's left side would.
            float turn = side switch { "front" => 180, "left" => 90, "right" => -90, _ => 0 };
            a.transform.rotation = b.transform.rotation * Quaternion.Euler(0, turn, 0);
            a.GetComponent<Rigidbody>().velocity = a.transform.forward * speed;
            b.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // SendMessage calls OnTriggerEnter on the attack trigger's scripts with B's body
            // collider, as a contact would.
            a.GetComponentInChildren<PlayerAttak>().gameObject.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        }

        static void Touch(Component toucher, string what, string car)
        {
            // The car index is parsed only when the trigger exists.
            if (toucher)
                toucher.gameObject.SendMessage("OnTriggerEnter", Cars()[int.Parse(car)].GetComponent<Collider>());
            else
                Console.WriteLine($"no {what} here");
        }
    }
}
