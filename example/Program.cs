// The start: builds the two scenes in code, feeds the mouse from typed commands and prints what the
// screen would show.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start("Menu");
        // Each line is one command; ReadLine gives null when input ends, and that ends the loop.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line);
        }
    }

    // Fills the build settings, loads the scene and runs its first frame.
    public static void Start(string sceneName)
    {
        // Indexer assignment is used, so Start can run again without a duplicate-key error.
        SceneManager.buildSettings["Menu"] = Menu;
        SceneManager.buildSettings["Game"] = Game;
        SceneManager.LoadScene(sceneName);
        // LoadScene only marks the scene as pending, so this first frame builds the scene at its
        // end. The second frame calls Start on the active behaviours and runs their first updates.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Two empty words are appended so that words[1] and words[2] exist for any line: click
        // becomes click, "", "", and an empty line reaches the usage text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "" }).ToArray();
        // An empty or non-numeric word fails to parse and leaves its flag false. That sends wait,
        // move, press and release with missing numbers to the default case.
        bool one = float.TryParse(words[1], out float first), two = float.TryParse(words[2], out float second);
        switch (words[0])
        {
            case "wait" when one:
                // Seconds become whole frames of 0.02 s: wait 1 runs 50 frames, and zero or less
                // runs none. The return skips the frame at the end of Command.
                for (int frame = (int)MathF.Round(first / Time.deltaTime); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                return;
            // Input.Clear zeroes the mouse at the end of the one frame run below, so move acts as
            // a single mouse step.
            case "move" when one && two:
                (Input.mouseX, Input.mouseY) = (first, second);
                break;
            // Only buttons 0 and 1 pass. The flag lives for the one frame below, so press and
            // release are single events, not a held button.
            case "press" or "release" when one && first is 0f or 1f:
                (words[0] == "press" ? Input.buttonDown : Input.buttonUp)[(int)first] = true;
                break;
            case "click":
                // The first Button in the object list is clicked, whether its object is active or
                // not. A scene it loads replaces the objects at the end of the frame below.
                Engine.objects.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null)?.onClick.Invoke();
                break;
            case "show":
                // Hidden objects are listed only when they carry a RawImage, like the photo
                // display. Show runs no frame.
                foreach (GameObject o in Engine.objects.Where(o => o.activeSelf || o.GetComponent<RawImage>() != null))
                {
                    Camera camera = o.GetComponent<Camera>();
                    TMP_Text text = o.GetComponent<TMP_Text>();
                    RawImage image = o.GetComponent<RawImage>();
                    Console.WriteLine(o.name + (o.activeSelf ? " " + o.transform.position : " hidden")
                        + (camera != null ? $", forward {o.transform.forward}, field of view {camera.fieldOfView:F2}" : "")
                        + (text != null ? ": " + text.text : "")
                        + (image != null ? ", colour " + image.color : "")
                        + (image?.texture != null ? $", texture {image.texture.width}x{image.texture.height}" : ""));
                }
                return;
            default:
                Console.WriteLine("Commands: wait S, move DX DY, press B, release B, click, show (B: 0 left, 1 right)");
                return;
        }
        Engine.Frame();
    }

    static void Menu()
    {
        Scene_Manager manager = Add<Scene_Manager>("StartButton");
        manager.sceneButton = manager.gameObject.AddComponent<Button>();
        manager.sceneName = "Game";
    }

    static void Game()
    {
        Camera camera = Add<Camera>("Camera");
        camera.gameObject.AddComponent<CameraController>();
        PhotoGame photoGame = camera.gameObject.AddComponent<PhotoGame>();
        PhotoCapture photoCapture = camera.gameObject.AddComponent<PhotoCapture>();
        ScreenEffect screenEffect = camera.gameObject.AddComponent<ScreenEffect>();
        photoGame.mainCamera = photoCapture.mainCamera = camera;
        (photoGame.countdownText, photoGame.scoreText, photoGame.ratingText) = (Add<TextMeshProUGUI>("PhotoTime"), Add<TextMeshProUGUI>("Score"), Add<TextMeshProUGUI>("Rating"));
        screenEffect.screenOverlay = Add<RawImage>("Overlay");
        // The shutter sound is a blank placeholder: a clip with a name and no samples.
        screenEffect.shutterSound = new AudioClip { name = "shutter" };
        photoCapture.photoDisplay = Add<RawImage>("PhotoDisplay");
        photoCapture.photoDisplay.gameObject.SetActive(false);
        // Straight ahead, inside a zoomed photo; the obstacle stands between the camera and Target3.
        photoGame.targets = new[] { Box("Target1", -1f, 20f, 1f), Box("Target2", 0f, 20f, 1f), Box("Target3", 1f, 20f, 1f) };
        // The line from the camera at the origin to Target3 at (1, 0, 20) passes x = 0.5 at z =
        // 10, which is the obstacle's centre.
        photoGame.obstacles = new[] { Box("Obstacle", 0.5f, 10f, 0.5f) };

        CarMovement car = Add<CarMovement>("Car", 10f, 0f);
        car.gameObject.AddComponent<Rigidbody>();
        car.wheelModels = new[] { new GameObject("FrontWheel").transform, new GameObject("BackWheel").transform };

        // The car prefabs stay inactive, so they neither update nor move. RedCar and BlueCar both
        // end in Car, so the tests' Car(Clone) suffix matches copies of either.
        Add<Spawner>("Spawner", -20f, 30f).objectsToSpawn = new[] { Add<CarMovement>("RedCar"), Add<CarMovement>("BlueCar") }.Select(prefab =>
        {
            prefab.wheelModels = new Transform[0];
            prefab.gameObject.AddComponent<Rigidbody>();
            prefab.gameObject.SetActive(false);
            return prefab.gameObject;
        }).ToArray();

        // Behind the camera and to the side, so that no enemy crosses the view of the targets.
        EnemySpawner enemySpawner = Add<EnemySpawner>("EnemySpawner", 40f, -30f);
        enemySpawner.enemyPrefab = Box("Enemy", 0f, 0f, 1f);
        enemySpawner.enemyPrefab.AddComponent<EnemyController>();
        enemySpawner.enemyPrefab.tag = "Enemy";
        enemySpawner.enemyPrefab.SetActive(false);
        // An active unit box touches this trigger once every gap to (40, 0, -30) is under (6 + 1)
        // / 2 = 3.5. Physics.Step then calls the zone's OnTriggerEnter.
        GameObject zone = Box("EnemyZone", 40f, -30f, 6f);
        zone.AddComponent<EnemyTrigger>();
        zone.GetComponent<BoxCollider>().isTrigger = true;

        GameManager gameManager = Add<GameManager>("GameManager");
        (gameManager.countdownText, gameManager.finalScoreText) = (Add<TextMeshProUGUI>("Countdown"), Add<TextMeshProUGUI>("FinalScore"));
    }

    static T Add<T>(string name, float x = 0f, float z = 0f) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 0f, z);
        return gameObject.AddComponent<T>();
    }

    static GameObject Box(string name, float x, float z, float size)
    {
        BoxCollider box = Add<BoxCollider>(name, x, z);
        box.size = new Vector3(size, size, size);
        return box.gameObject;
    }
}
