/*
 * Checks that a tap on a menu button sets its Active flag for exactly one frame and ignores taps
 * while the button is disabled. Scene builds two readers around a Menu_BoostBuildBtn, loads the
 * scene and runs one frame. TapFrame pairs each tap with the frame that handles it. Each reader
 * counts the frames in which it sees the button active.
 */
using UnityEngine;
using Xunit;

// Tap buttons: Menu_BtnSc pulses for one frame, not while disabled.
public class MenuTests
{
    public class Reader : MonoBehaviour
    {
        public Menu_BtnSc Btn;
        public int Seen;
        /// <summary>
        /// A one-frame pulse gives Seen 1, whichever side of the button this reader's Update runs
        /// on.
        /// </summary>
        void Update() { if (Btn.Active) Seen++; }
    }

    // One reader updates before the button, one after it.
    static Menu_BtnSc Scene(out Reader r1, out Reader r2)
    {
        EngineHost.Reset();
        GameInfo.BtnBlock = false;
        r1 = new GameObject("R1").AddComponent<Reader>();
        Menu_BtnSc b = new GameObject("Btn").AddComponent<Menu_BoostBuildBtn>();
        r2 = new GameObject("R2").AddComponent<Reader>();
        r1.Btn = r2.Btn = b;
        EngineHost.LoadScene();
        EngineHost.Frame(0.02f);
        return b;
    }

    static void TapFrame(Component c)
    {
        EngineHost.Tap(c.gameObject);
        EngineHost.Frame(0.02f);
    }

    [Fact]
    public void TapPulsesOneFrameForEveryReaderEvenPaused()
    {
        Reader r1, r2;
        Menu_BtnSc b = Scene(out r1, out r2);
        // With timeScale at zero the pulse must still end on the next frames, so it cannot rely on
        // scaled time.
        Time.timeScale = 0;
        TapFrame(b);
        Assert.True(b.Active);
        EngineHost.Frame(0.02f);
        EngineHost.Frame(0.02f);
        Assert.False(b.Active);
        Assert.Equal(1, r1.Seen);
        Assert.Equal(1, r2.Seen);
    }

    [Fact]
    public void DisabledButtonTakesNoTap()
    {
        Reader r1, r2;
        Menu_BtnSc b = Scene(out r1, out r2);
        b.enabled = false;
        TapFrame(b);
        Assert.Equal(0, r1.Seen + r2.Seen);
        b.enabled = true;
        TapFrame(b);
        // Re-enabled, the tap reaches each reader once, so the sum goes from 0 to 2.
        Assert.Equal(2, r1.Seen + r2.Seen);
    }
}
