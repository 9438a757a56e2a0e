// The game's three scenes, built in code when they load: FlashScene, MainScene and GameScene, laid out
// so that visitors really walk the queues, ride the elevator up, slide down and land in the water.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each scene is stored with EngineLoop.AddScene as a builder delegate under the name LoadLevel is
/// later given, and the builder creates the scene's objects when called.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineLoop.AddScene("FlashScene", delegate ()
        {
            // FlashPanel is created with its RectTransform, and the label becomes its child.
            GameObject flash = new GameObject("FlashPanel", typeof(RectTransform), typeof(FlashPanel));
            Prefabs.Label("Text", flash.transform, 0, 0, "Program");
        });
        EngineLoop.AddScene("MainScene", delegate ()
        {
            // The EventSystem comes first; Commands.Click raycasts through EventSystem.current.
            new GameObject("EventSystem", typeof(EventSystem));
            GameObject ui = new GameObject("UIManage", typeof(RectTransform));
            // UICamera is added as a child before the UIManage component, because UIManage.Awake
            // finds it by name and Awake runs as the component is added.
            Prefabs.Node("UICamera", ui.transform, 0, 0, -100).AddComponent<Camera>();
            ui.AddComponent<UIManage>();
            // Created after UIManage, so UIManage.Instance is already set when LoadGame's
            // component is added.
            new GameObject("LoadGame", typeof(LoadGame));
        });
        EngineLoop.AddScene("GameScene", BuildGameScene);
    }

    private static List<Transform> Points(string _name, Transform _parent, Vector3 _from, Vector3 _step, int _count)
    {
        List<Transform> points = new List<Transform>();
        for (int i = 0; i < _count; i++)
        {
            // From (4,0,0) with step (0,10,0) and count 2 this gives (4,0,0) and (4,10,0), named
            // UpPoint0 and UpPoint1.
            Vector3 position = _from + _step * i;
            points.Add(Prefabs.Node(_name + i, _parent, position.x, position.y, position.z).transform);
        }
        return points;
    }

    private static GameObject[] Decorations(string _name, Transform _parent, Vector3 _from, Vector3 _step, int _count)
    {
        // Same layout as Points, returned as the game objects.
        return Points(_name, _parent, _from, _step, _count).ConvertAll(point => point.gameObject).ToArray();
    }

    private static void BuildGameScene()
    {
        // 点击加速区域和队伍、滑道的文本与进度条
        Transform gameUI = new GameObject("GameUI", typeof(RectTransform)).transform;
        // The columns are 320 by 480 at x -360, 0 and 360, the same x positions as the main
        // panel's upgrade rows.
        Transform ticketCol = Prefabs.Picture("TicketCol", gameUI, -360, -400, 320, 480, true).transform;
        Transform elevatorCol = Prefabs.Picture("ElevatorCol", gameUI, 0, -400, 320, 480, true).transform;
        Transform slidingBoardCol = Prefabs.Picture("SlidingBoardCol", gameUI, 360, -400, 320, 480, true).transform;
        Prefabs.Label("Text", elevatorCol, 0, 180, "电梯");

        // 排队：三条队伍，队首前是入场点
        LineUpAllManage lineUpAll = new GameObject("LineUp").AddComponent<LineUpAllManage>();
        lineUpAll.m_lineUpText = Prefabs.Label("LineUpText", ticketCol, 0, 180, "");
        lineUpAll.m_lineUpManage = new LineUpManage[3];
        lineUpAll.m_barrierObjs = new GameObject[3];
        lineUpAll.m_lineUpProgress = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Queues stand 3 apart at x -10, -13 and -16.
            float x = -10 - 3 * i;
            GameObject queue = Prefabs.Node("Queue" + i, lineUpAll.transform, x, 0, 0);
            // Each queue starts inactive.
            queue.SetActive(false);
            LineUpManage lineUp = queue.AddComponent<LineUpManage>();
            lineUp.m_lineUpAllManage = lineUpAll;
            lineUp.m_endPoint1 = Prefabs.Node("EndPoint", queue.transform, 0, 0, 0).transform;
            lineUp.m_createPoint1 = Prefabs.Node("CreatePoint", queue.transform, 0, 0, 16).transform;
            // Nine points from z 2 in steps of 1.2 end at z 11.6; the create point at z 16 lies
            // beyond them and the end point at z 0 before the first.
            lineUp.m_listLineUpPoint1 = Points("Point", queue.transform, new Vector3(0, 0, 2), new Vector3(0, 0, 1.2f), 9);
            lineUpAll.m_lineUpManage[i] = lineUp;
            // Each barrier sits at z 1 in its queue's lane, between the end point and the first
            // point.
            lineUpAll.m_barrierObjs[i] = Prefabs.Node("Barrier" + i, lineUpAll.transform, x, 0, 1);
            // Progress bars stack inside TicketCol at y 100, 60 and 20.
            lineUpAll.m_lineUpProgress[i] = Prefabs.Picture("LineUpProgress" + i, ticketCol, 0, 100 - 40 * i, 280, 20, false);
        }

        // 电梯：从地面升到滑道顶，再降回
        ElevatorManage elevator = new GameObject("Elevator").AddComponent<ElevatorManage>();
        // Up runs at x 4 from y 0 to 10, down at x 2 from 10 to 0.
        elevator.m_lstUpPoints = Points("UpPoint", elevator.transform, new Vector3(4, 0, 0), new Vector3(0, 10, 0), 2);
        elevator.m_lstDownPoints = Points("DownPoint", elevator.transform, new Vector3(2, 10, 0), new Vector3(0, -10, 0), 2);

        // 滑道：滑下后落进水里，游到离开点
        SlidingBoardManage sliding = new GameObject("Slide").AddComponent<SlidingBoardManage>();
        // The board parent sits 2 right of and 2 above the top up point (4, 10, 0).
        sliding.m_slidingBoardParent = Prefabs.Node("SlidingBoardParent", sliding.transform, 6, 12, 0).transform;
        // Leave points at x 30 and -14, both at z -12 like the water.
        sliding.m_lstLeavePoints = Points("LeavePoint", sliding.transform, new Vector3(30, 0, -12), new Vector3(-44, 0, 0), 2);
        sliding.m_slidingBoardText = Prefabs.Label("SlidingBoardText", slidingBoardCol, 0, 180, "");
        sliding.m_slidingBoardProgress = Prefabs.Picture("SlidingBoardProgress", slidingBoardCol, 0, 100, 280, 20, false);
        GameObject water = Prefabs.Node("Water", sliding.transform, 8, 0, -12);
        water.tag = "Water";
        // The box is 40 by 6 by 40 around (8, 0, -12), spanning x -12 to 28, so both leave points
        // lie outside it along x.
        water.AddComponent<Collider>().size = new Vector3(40, 6, 40);

        SceneManage scene = new GameObject("SceneManage").AddComponent<SceneManage>();
        scene.m_lineUpManage = lineUpAll;
        scene.m_elevatorManage = elevator;
        scene.m_slidingBoardManage = sliding;
        Transform decorate = new GameObject("Decorate").transform;
        // Trees: 10 from x -5 to 4 at z -20; stars: 11 from x -5 to 5 at height 20; balloons: a
        // column of 10 from y 5 to 14.
        scene.m_treeObjs = Decorations("Tree", decorate, new Vector3(-5, 0, -20), new Vector3(1, 0, 0), 10);
        scene.m_starObjs = Decorations("Star", decorate, new Vector3(-5, 20, 5), new Vector3(1, 0, 0), 11);
        scene.m_balloonObjs = Decorations("Balloon", decorate, new Vector3(-14, 5, 10), new Vector3(0, 1, 0), 10);

        GameObject camera = new GameObject("Camera");
        // The camera root sits 40 back and 10 up; the Camera component is on its CameraFollow
        // child.
        camera.transform.position = new Vector3(0, 10, -40);
        Prefabs.Node("CameraFollow", camera.transform, 0, 0, 0).AddComponent<Camera>();
        SkyboxLogic skybox = new GameObject("Skybox").AddComponent<SkyboxLogic>();
        skybox.m_target = camera;
        // The skybox gets both the camera root and the child holding the Camera.
        skybox.m_target2 = camera.transform.Find("CameraFollow").gameObject;

        GameObject keep = new GameObject("DontDestoryScene");
        DontDestoryScene dontDestory = keep.AddComponent<DontDestoryScene>();
        // Ground and End are children of the DontDestoryScene object.
        dontDestory.m_groundObj = Prefabs.Node("Ground", keep.transform, 0, 0, 0);
        dontDestory.m_endObj = Prefabs.Node("End", keep.transform, 0, 0, 0);
    }
}
