// Does Unity's part of running the game: the phone's devices, the frames, and the player's
// typed input, after which it prints the screen.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Hunt;
using PopUpWindows;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public const string Commands = "press HANDLER [ARG] | down X Y | drag X Y | up X Y | swipe X1 Y1 X2 Y2 | turn DEGREES | hit | wait SECONDS | open SCENE | quit";
    private const float FrameTime = 1f / 30f;

    private static MonoBehaviour pressed;

    /// <summary>A 1080 x 1920 phone with a gyroscope and one back-facing camera starts the game.</summary>
    public static string Start()
    {
        UnityEngine.Screen.width = 1080;
        UnityEngine.Screen.height = 1920;
        SystemInfo.supportsGyroscope = true;
        WebCamTexture.devices = new[] { new WebCamDevice { name = "Back Camera", isFrontFacing = false } };
        Turn(0f);
        Scenes.Register();
        return Capture(() =>
        {
            Engine.Start("Start");
            Frames(2);
        });
    }

    /// <summary>Does one typed line and returns what was printed, then the screen.</summary>
    public static string Run(string line)
    {
        return Capture(() =>
        {
            Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // A scene loaded at the end of a frame starts in the next.
            Frames(2);
        });
    }

    private static void Do(string[] words)
    {
        switch (words[0])
        {
            case "press":
                Press(words[1], words.Skip(2).ToArray());
                break;
            case "down":
                Touch(TouchPhase.Began, Point(words, 1));
                break;
            case "drag":
                Touch(TouchPhase.Moved, Point(words, 1));
                break;
            case "up":
                Touch(TouchPhase.Ended, Point(words, 1));
                break;
            case "swipe":
                Touch(TouchPhase.Began, Point(words, 1));
                Touch(TouchPhase.Moved, (Point(words, 1) + Point(words, 3)) * 0.5f);
                Touch(TouchPhase.Ended, Point(words, 3));
                break;
            case "turn":
                Turn(float.Parse(words[1]));
                break;
            case "hit":
                Hit();
                break;
            case "wait":
                Frames((int)Math.Round(float.Parse(words[1]) / FrameTime));
                break;
            case "open":
                SceneManager.LoadScene(words[1]);
                break;
            default:
                Console.WriteLine("commands: " + Commands);
                break;
        }
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(FrameTime);
    }

    private static Vector2 Point(string[] words, int index)
    {
        return new Vector2(float.Parse(words[index]), float.Parse(words[index + 1]));
    }

    /// <summary>
    /// A public handler of the open popup, or else of the screen, by name; or else the button of
    /// that name on screen. A popup covers the screen behind it.
    /// </summary>
    private static void Press(string name, string[] args)
    {
        PopUpWindow popUp = Object.FindObjectsOfType<PopUpWindow>().FirstOrDefault();
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => popUp == null || b.gameObject == popUp.gameObject))
        {
            MethodInfo handler = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (handler != null && handler.GetParameters().Length == args.Length)
            {
                handler.Invoke(behaviour, handler.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
                return;
            }
        }
        Button button = popUp == null ? GameObject.Find(name)?.GetComponent<Button>() : null;
        if (button != null)
            button.onClick.Invoke();
        else
            Console.WriteLine("no button " + name + " here");
    }

    /// <summary>A finger on the screen for one frame: the touch for scripts that read Input, and the
    /// pointer event for the topmost handler under it, which gets the drag and the release.</summary>
    private static void Touch(TouchPhase phase, Vector2 point)
    {
        Input.touches = new[] { new Touch { phase = phase, position = point } };
        PointerEventData data = new PointerEventData { position = point };
        if (phase == TouchPhase.Began)
        {
            pressed = Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(b => b is IPointerDownHandler && Contains((RectTransform)b.transform, point));
            (pressed as IPointerDownHandler)?.OnPointerDown(data);
        }
        else if (phase == TouchPhase.Moved)
            (pressed as IDragHandler)?.OnDrag(data);
        else
        {
            (pressed as IPointerUpHandler)?.OnPointerUp(data);
            pressed = null;
        }
        Frames(1);
        Input.touches = new Touch[0];
    }

    private static bool Contains(RectTransform rect, Vector2 point)
    {
        Vector3 centre = rect.position;
        return Math.Abs(point.x - centre.x) <= rect.sizeDelta.x / 2f && Math.Abs(point.y - centre.y) <= rect.sizeDelta.y / 2f;
    }

    /// <summary>The phone held upright and turned to a heading; GyroScript reads the heading back as its angle.</summary>
    private static void Turn(float degrees)
    {
        Input.gyro.attitude = Quaternion.Euler(0f, 0f, degrees) * Quaternion.Euler(-90f, 0f, 0f);
    }

    /// <summary>The thrown ball reaches the creature.</summary>
    private static void Hit()
    {
        EasyThrowing ball = Object.FindObjectsOfType<EasyThrowing>().FirstOrDefault();
        GameObject creature = GameObject.FindGameObjectWithTag("Enemy");
        if (ball != null && creature != null)
            ball.gameObject.SendMessage("OnCollisionEnter", new Collision(creature.transform));
        else
            Console.WriteLine("no creature to hit");
    }

    private static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output + Screen();
    }

    /// <summary>The scene, the open popup, the texts and the pictures shown, with their places.</summary>
    public static string Screen()
    {
        PopUpWindow popUp = Object.FindObjectsOfType<PopUpWindow>().FirstOrDefault();
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("[" + Engine.Scene + "] popup: " + (popUp == null ? "-" : popUp.gameObject.name));
        screen.AppendLine("texts: " + string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t.Length > 0)));
        screen.AppendLine("shown: " + string.Join(", ", Object.FindObjectsOfType<Image>().Select(i => Describe(i, i.sprite, (Vector2)i.transform.localPosition))
            .Concat(Object.FindObjectsOfType<SpriteRenderer>().Select(r => Describe(r, r.sprite, r.transform.position)))));
        return screen.ToString();
    }

    private static string Describe(Component component, Sprite sprite, object place)
    {
        string text = PathOf(component.transform) + (sprite == null ? "" : " [" + sprite.name + "]");
        return place.ToString() == "(0, 0)" ? text : text + " at " + place;
    }

    private static string PathOf(Transform transform)
    {
        return transform.parent == null || transform.parent.parent == null ? transform.gameObject.name : PathOf(transform.parent) + "/" + transform.gameObject.name;
    }
}
