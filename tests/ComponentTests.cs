// The small components that scenes carry (job 23), each built as a scene holds it and run by the frame.
using System;
using System.Reflection;
using GreedyGame.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Adds the types in with when the object is made and T only after, so a T that looks up an
    /// Image or Text on its object finds it; the result comes out of the Engine.Compose call
    /// through the captured local.
    /// </summary>
    static T Make<T>(params Type[] with) where T : Component
    {
        T made = null;
        Engine.Compose(() => made = new GameObject(typeof(T).Name, with).AddComponent<T>());
        return made;
    }

    /// <summary>
    /// Runs n calls of Engine.Step; the tween checks below count time in these steps.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    [Fact]
    public void DisplaysCountFramesShowToastsAndAdUnits()
    {
        Game.ToMainMenu();
        // The display's text field is set by hand to the Text added with it, before any frame
        // runs.
        FPSDisplay fps = Make<FPSDisplay>(typeof(Text));
        fps.fpsText = fps.GetComponent<Text>();
        FPSDisplayScript fpsScript = Make<FPSDisplayScript>();
        Scenes.Run(8.1f); // past the clock's first seconds, where its float steps fall a hair short of 0.02
        // Both displays report 50, the rate of steps of 0.02 seconds: the one as text, the other
        // as an int.
        Assert.Equal("50", fps.fpsText.text);
        Assert.Equal(50, fpsScript.lastFPS);
        // Zeroed so the check after loading MainMenu shows the script measured again after the
        // scene change rather than keeping its old value.
        fpsScript.lastFPS = 0;
        SceneManager.LoadScene("MainMenu");
        Scenes.Run(2.1f);
        Assert.Equal(50, fpsScript.lastFPS);

        ToastPanel toast = Make<ToastPanel>();
        toast.ShowToast("Not enough coins");
        Assert.True(toast.toastImage.gameObject.activeSelf && toast.toastText.gameObject.activeSelf);
        Assert.Equal("Not enough coins", toast.toastText.text);
        floatTruncateTest truncate = null;
        // Two labels, the second on an object of its own; after one step the second holds the
        // value checked below.
        Engine.Compose(() => (truncate = new GameObject("labels").AddComponent<floatTruncateTest>()).guiText = new[] { truncate.gameObject.AddComponent<GUIText>(), new GameObject("l2").AddComponent<GUIText>() });
        Engine.Step();
        Assert.Equal("0.3322244", truncate.guiText[1].text);

        GG_ClickableUnit clickable = Make<GG_ClickableUnit>(typeof(Image));
        clickable.clickableAdUnitId = "float-unit";
        GG_NonClickableUnit_3D banner = Make<GG_NonClickableUnit_3D>();
        // Clicking the clickable unit records its id among the agent's shown engagement windows.
        clickable.ClickableAdUnitClicked();
        GreedyGameAgent agent = GreedyGameAgent.Instance;
        Assert.Contains("float-unit", agent.engagementWindowsShown);
        // Both units register their objects with the agent, and deactivating the banner's object
        // removes it again.
        Assert.True(agent.registered.ContainsKey(banner.gameObject) && agent.registered.ContainsKey(clickable.gameObject));
        banner.gameObject.SetActive(false);
        Assert.False(agent.registered.ContainsKey(banner.gameObject));
        // No sprite has been put on the clickable unit's Image.
        Assert.Null(clickable.GetComponent<Image>().sprite);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TweensAndAnimationsMoveScaleRotateAndBlink()
    {
        Game.ToMainMenu();
        // A canvas 1280 wide, the width the slide tweens measure their off-screen start from.
        Engine.Compose(() => ((RectTransform)new GameObject("Canvas", typeof(InGameUICanvasScript)).transform).sizeDelta = new Vector2(1280f, 720f));
        TweensUI slide = null;
        Engine.Compose(() =>
        {
            var go = new GameObject("bg", typeof(Image));
            ((RectTransform)go.transform).anchoredPosition = new Vector2(100f, 50f);
            slide = go.AddComponent<TweensUI>();
        });
        // Before any frame the image already sits one canvas width left of where it was placed:
        // 100 - 1280 = -1180, with y kept.
        Assert.Equal(new Vector2(-1180f, 50f), slide.image.rectTransform.anchoredPosition);
        Frames(5);
        // Five frames in it has covered a third of the 1280: -1180 + 426.7 ≈ -753.3, to within
        // 0.5.
        Assert.Equal(-1180f + 1280f / 3f, slide.image.rectTransform.anchoredPosition.x, 0.5f);
        Frames(15);
        // Twenty frames in all bring it back to its placed position; the remove animation then
        // takes it out again in another twenty.
        Assert.Equal(new Vector2(100f, 50f), slide.image.rectTransform.anchoredPosition);
        slide.PlayRemoveAnim();
        Frames(20);
        Assert.Equal(new Vector2(-1180f, 50f), slide.image.rectTransform.anchoredPosition);

        TweensUIText text = null;
        Engine.Compose(() =>
        {
            var go = new GameObject("title", typeof(Text));
            go.transform.position = new Vector3(300f, 200f, 0f);
            (text = go.AddComponent<TweensUIText>()).buttonTween = TweensUIText.TweensUIbuttons.SLIDE_FROM_RIGHT;
        });
        // SLIDE_FROM_RIGHT starts the title at x 1380 with y and z kept, and it is back at 300
        // after 40 frames.
        Assert.Equal(new Vector3(1380f, 200f, 0f), text.transform.position);

        BlinkFunction blink = Make<BlinkFunction>(typeof(Image));
        AnimateGlow glow = Make<AnimateGlow>();
        RotateObject rotate = Make<RotateObject>();
        PunchScale punch = Make<PunchScale>();
        PunchPosition punchSmall = Make<PunchPosition>();
        MoveSample move = Make<MoveSample>();
        RotateSample turn = Make<RotateSample>();
        Make<SampleInfo>();
        // From here frames add up: blink, glow, rotation and title are checked at 20 and 40, the
        // move at 55, the turn at 70, the glow again at 100, the punches at 106 and 156.
        Frames(20);
        Assert.False(blink.GetComponent<Image>().enabled);
        Assert.Equal(new Vector3(70f, 70f, 70f), glow.transform.localScale);
        Assert.Equal(260f, rotate.transform.eulerAngles.z, 0.01f);
        Assert.Equal(516f, text.transform.position.x, 0.01f);
        Frames(20);
        Assert.Equal(new Vector3(300f, 200f, 0f), text.transform.position);
        Assert.True(blink.GetComponent<Image>().enabled);
        Assert.Equal(new Vector3(90f, 90f, 90f), glow.transform.localScale);
        Frames(15);
        Assert.Equal(2f, move.transform.position.x, 0.01f);
        Frames(15);
        Assert.Equal(90f, turn.transform.localEulerAngles.x, 0.5f);
        Frames(30);
        Assert.Equal(new Vector3(50f, 50f, 50f), glow.transform.localScale);
        Frames(6);
        // Mid-punch both scales are above one; by 156 frames the punch has settled back to exactly
        // one.
        Assert.True(punch.transform.localScale.x > 1f && punchSmall.transform.localScale.x > 1f);
        Frames(50);
        Assert.Equal(Vector3.one, punch.transform.localScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AutoHideHelpersHideTheirObjectAfterTheirTime()
    {
        Game.ToMainMenu();
        DisableInFewSeconds few = null;
        Engine.Compose(() => (few = new GameObject("notice").AddComponent<DisableInFewSeconds>()).seconds = 1f);
        DisableInSomeTime some = Make<DisableInSomeTime>();
        Scenes.Run(0.9f);
        // Turning the object off and on after 0.9 seconds restarts its count: 1.8 seconds after
        // creation it is still shown, and it goes only after 1.1 seconds since it came back.
        few.gameObject.SetActive(false);
        few.gameObject.SetActive(true);
        Scenes.Run(0.9f);
        Assert.True(few.gameObject.activeSelf);
        Scenes.Run(0.2f);
        Assert.False(few.gameObject.activeSelf);
        // The second helper, made at the same time, is still shown after 2.0 seconds in all and
        // hidden by 2.3.
        Assert.True(some.gameObject.activeSelf);
        Scenes.Run(0.3f);
        Assert.False(some.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ImageEffectsBuildTheirMaterialFromTheShaderAndDropItWhenDisabled()
    {
        Game.ToMainMenu();
        Type[] effects = { typeof(ColorCorrectionEffect), typeof(GrayscaleEffect), typeof(SepiaToneEffect), typeof(TwirlEffect), typeof(VortexEffect) };
        // This camera and its effects are made outside Engine.Compose and named plainly, unlike
        // the one below named Main Camera; all of its effects end up disabled.
        GameObject bare = new GameObject("Camera", typeof(Camera));
        foreach (Type type in effects) bare.AddComponent(type);
        GameObject withShaders = null;
        Engine.Compose(() => withShaders = new GameObject("Main Camera", typeof(Camera)));
        Engine.Compose(() => { foreach (Type type in effects) withShaders.AddComponent(type); });
        Engine.Step();
        // The private material field of the shared base class, read by reflection after each
        // effect renders once.
        FieldInfo material = typeof(ImageEffectBase).GetField("m_Material", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (ImageEffectBase effect in withShaders.GetComponents<ImageEffectBase>())
        {
            Assert.True(effect.enabled);
            // Calling OnRenderImage by reflection with two render textures makes the effect build
            // its material.
            effect.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(effect, new object[] { new RenderTexture(), new RenderTexture() });
            var built = (Material)material.GetValue(effect);
            // The material exists and is hidden and kept out of saving.
            Assert.True(built && built.hideFlags == HideFlags.HideAndDontSave);
            effect.enabled = false;
            // An Object's bool turns false once it is destroyed, so disabling the effect has
            // destroyed its material.
            Assert.False(built);
        }
        Assert.All(bare.GetComponents<ImageEffectBase>(), e => Assert.False(e.enabled));
        Assert.Empty(Engine.Exceptions);
    }
}
