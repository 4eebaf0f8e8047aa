/*
 * Scene-level tests drive AppUtil, the safe-area fitters, ManagerCanvas, BaseM and a Cinemachine
 * helper through an Engine host whose Frame calls advance time and carry out pending destroys.
 * TestCanvas and Registered are small subclasses that record what the base classes hand them,
 * giving the tests something to assert on. Screen values are set directly, and their effects are
 * read only after a following Frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cinemachine;
using Pelrano;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Canvas that keeps every object passed to CustomData, in order, so a test can check what
    /// ManagerCanvas delivered.
    /// </summary>
    public class TestCanvas : CanvasBase
    {
        public readonly List<object> data = new List<object>();

        public override void CustomData(object customData) => data.Add(customData);
    }

    /// <summary>
    /// Counts only the calls where base.TryRegister returns true, so changes shows how many
    /// register state switches really happened.
    /// </summary>
    public class Registered : BaseM
    {
        public int changes;

        protected override bool TryRegister(bool register)
        {
            if (!base.TryRegister(register)) return false;
            changes++;
            return true;
        }
    }

    public class SceneTests
    {
        [Fact]
        public void UpdateGetsEachFrameAndSafeAreaChangeComesOnceAtTheNextFrame()
        {
            var host = Engine.Start();
            var deltas = new List<float>();
            var changes = 0;
            UnityEngine.Events.UnityAction<float> onUpdate = deltas.Add;
            UnityEngine.Events.UnityAction onChange = () => changes++;
            AppUtil.CallUpdate += onUpdate;
            AppUtil.CallSafeAreaChange += onChange;
            host.Frame(0.25f);
            Screen.safeArea = new Rect(0, 10, 1080, 1900);
            // The new safe area is not reported when it is set; the event fires on the next frame
            // and not again on the one after.
            Assert.Equal(0, changes);
            host.Frame(0.5f);
            host.Frame(0.5f);
            AppUtil.CallUpdate -= onUpdate;
            AppUtil.CallSafeAreaChange -= onChange;

            // Each frame's delta reaches CallUpdate unchanged: 0.25, then 0.5 twice.
            Assert.Equal(new[] { 0.25f, 0.5f, 0.5f }, deltas);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void CameraFollowsTheSafeAreaFittedByScaleUntilDestroyed()
        {
            var host = Engine.Start();
            Screen.width = 1000;
            Screen.height = 2000;
            var camera = host.Add<Camera>("Camera");
            var fit = host.Add<CameraSafeArea>("Fit", ("cam", camera), ("scale", new Rect(0, 0, 1, 0.5f)));
            Screen.safeArea = new Rect(0, 100, 1000, 1800);
            host.Frame();
            // With safe area y 100 and height 1800 on a 2000-pixel screen, the expected rect has y
            // 0.05 and height 0.45, which is half of the 0.9 safe fraction because scale keeps
            // half the height.
            Assert.Equal(new Rect(0, 0.05f, 1, 0.45f), camera.rect);

            Object.Destroy(fit.gameObject);
            Object.Destroy(camera.gameObject);
            host.Frame();
            Screen.safeArea = new Rect(0, 0, 1000, 2000);
            host.Frame();
            // Once the fitter is destroyed, a later safe-area change leaves the camera rect as it
            // was.
            Assert.Equal(new Rect(0, 0.05f, 1, 0.45f), camera.rect);
        }

        [Fact]
        public void CanvasSafeAreaInsetsTheTopInCanvasUnits()
        {
            var host = Engine.Start();
            var area = host.Add<RectTransform>("SafeArea");
            var fit = host.Add<CanvasSafeArea>("Canvas", ("safeAreaTransform", area));
            Screen.height = 1500;
            Screen.safeArea = new Rect(0, 0, 1080, 1450);
            host.Frame();
            Object.Destroy(fit.gameObject);
            host.Frame();
            // The safe area leaves 50 pixels at the top of a 1500-pixel screen; 198 is the
            // asserted offset after conversion to canvas units, and it stays in place after the
            // fitter is destroyed.
            Assert.Equal(198f, area.offsetMax.y);
        }

        [Fact]
        public void ManagerCanvasShowsAPrefabInItsLayerWithItsData()
        {
            var host = Engine.Start();
            var layer = host.Asset("Layer").AddComponent<RectTransform>();
            var manager = host.Add<ManagerCanvas>("Canvases", ("layerPrefab", layer));
            var prefab = host.Asset("Popup");
            prefab.AddComponent<TestCanvas>();
            Resources.Add("UI/Popup", prefab);
            GameObject created = null;
            ManagerCanvas.CallCanvasCreated += clone =>
            {
                created = clone;
                return Task.CompletedTask;
            };
            // Before any canvas is shown, the manager holds just two layers, named System and
            // Modal.
            Assert.Equal(new[] { "System", "Modal" }, Enumerable.Range(0, 2).Select(i => manager.transform.GetChild(i).name));

            // A layerCustom of 3 makes the manager add numbered layers 2 and 3 and place the clone
            // under layer 3.
            var show = ManagerCanvas.CallCanvasShow.Invoke(new DataCanvas { nameCanvas = "UI/Popup", layerCustom = 3, dataCustom = "gift" });
            Assert.True(host.FrameUntil(() => show.IsCompleted));
            var canvas = created.GetComponent<TestCanvas>();
            Assert.Equal(new[] { "System", "Modal", "2", "3" }, Enumerable.Range(0, 4).Select(i => manager.transform.GetChild(i).name));
            Assert.Same(manager.transform.GetChild(3), created.transform.parent);
            Assert.Equal(new object[] { "gift" }, canvas.data);
            Assert.True(canvas.IsRegistered);

            // RemoveCanvas leaves the object alive until the next frame.
            var remove = canvas.RemoveCanvas();
            Assert.True(created);
            host.Frame();
            Assert.False(created);

            ManagerCanvas.CallCanvasShow.Invoke(new DataCanvas { nameCanvas = "UI/Popup" });
            Assert.True(host.FrameUntil(() => manager.transform.GetChild(0).childCount == 1));
            // With no layerCustom the canvas went into the first layer; loading a scene empties
            // that layer but keeps all four layers.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Next");
            host.Frame();
            Assert.Equal(0, manager.transform.GetChild(0).childCount);
            Assert.Equal(4, manager.transform.childCount);

            Object.Destroy(manager.gameObject);
            host.Frame();
            show = ManagerCanvas.CallCanvasShow.Invoke(new DataCanvas { nameCanvas = "UI/Popup" });
            // Once the manager is destroyed, a show request completes at once.
            Assert.True(show.IsCompleted);
        }

        [Fact]
        public void BaseMRegistersOnAwakeAndUnregistersOnDestroyOnce()
        {
            var host = Engine.Start();
            var registered = host.Add<Registered>("Registered");
            // Registration already happened during Add, before any frame ran.
            Assert.Equal((true, 1), (registered.IsRegistered, registered.changes));
            Object.Destroy(registered.gameObject);
            // Destroying twice still unregisters once, so changes ends at 2, not 3.
            Object.Destroy(registered.gameObject);
            host.Frame();
            Assert.Equal((false, 2), (registered.IsRegistered, registered.changes));
        }

        [Fact]
        public void CinemachineBlendsForBlendTimeThenRestoresIt()
        {
            var host = Engine.Start();
            var brain = host.Add<Camera>("Main Camera").gameObject.AddComponent<CinemachineBrain>();
            brain.m_DefaultBlend.m_Time = 2;
            var virtualCamera = host.Add<CinemachineVirtualCamera>("Virtual Camera");
            virtualCamera.Priority = 10;

            var move = virtualCamera.MoveToTopOfPrioritySubqueue(0.1f);
            // During the move the brain's default blend uses the call's time, while the camera's
            // priority stays at 10.
            Assert.Equal((0.1f, 10), (brain.m_DefaultBlend.m_Time, virtualCamera.Priority));
            Assert.True(host.FrameUntil(() => move.IsCompleted));
            // When the move completes, the default blend time is back to its earlier 2 seconds.
            Assert.Equal(2f, brain.m_DefaultBlend.m_Time);

            // A call that starts during another's blend restores the time from before both.
            var first = virtualCamera.MoveToTopOfPrioritySubqueue(0.05f);
            var second = virtualCamera.MoveToTopOfPrioritySubqueue(0.2f);
            Assert.True(host.FrameUntil(() => first.IsCompleted && second.IsCompleted));
            Assert.Equal(2f, brain.m_DefaultBlend.m_Time);
            Object.Destroy(brain.gameObject);
            host.Frame();
        }
    }
}
