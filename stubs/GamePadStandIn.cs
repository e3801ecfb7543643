// Stand-in for a physical Xbox 360 game pad: attaches virtual SDL game
// controllers that MonoGame (DesktopGL) reports through GamePad.GetState as
// pads One..Four, in the order attached. Used by tests and by runs on machines
// without pads; the game itself does not use it.
//
// Use it on the game thread once a Game is constructed (its constructor starts
// SDL). MonoGame registers a new pad only when its run loop pumps SDL events:
// a pad attached before Run() is connected from the first Update; one attached
// in the Update of frame N, from frame N+1. Press/Release/LeftStick/RightTrigger
// call SDL_JoystickUpdate, so a value set in frame N reads in that same frame N.
// Pads stay attached across Games unless detached or the Game is disposed
// (Game.Dispose calls SDL_Quit, which destroys them): call DetachAll between tests.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace IronCore4Player
{
    public static class GamePadStandIn
    {
        public const int MaxPads = 4;

        // SDL instance id of the virtual joystick in each slot, or -1. Ids are
        // never reused by SDL, even across SDL_Quit/SDL_Init (one Game after
        // another), so a slot whose id no longer resolves is simply stale.
        private static readonly int[] Slots = { -1, -1, -1, -1 };

        /// <summary>Attaches one more virtual pad; returns its slot 0..3, which is
        /// its PlayerIndex when no real pads are present.</summary>
        public static int Attach()
        {
            Sdl.EnsureRunning();
            DropStale();
            int slot = Array.IndexOf(Slots, -1);
            if (slot < 0) throw new InvalidOperationException("GamePadStandIn: all 4 pads are attached.");
            // SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6 axes, 15 buttons, 0 hats: SDL
            // maps them in SDL_GameControllerAxis / SDL_GameControllerButton order.
            int device = Sdl.JoystickAttachVirtual(1, 6, 15, 0);
            if (device < 0) throw new InvalidOperationException("SDL_JoystickAttachVirtual: " + Sdl.Error());
            IntPtr joystick = Sdl.JoystickOpen(device);
            if (joystick == IntPtr.Zero) throw new InvalidOperationException("SDL_JoystickOpen: " + Sdl.Error());
            Slots[slot] = Sdl.JoystickInstanceID(joystick);
            // Trigger axes span the whole -32768..32767 range; at rest they are at -32768.
            Sdl.JoystickSetVirtualAxis(joystick, 4, short.MinValue);
            Sdl.JoystickSetVirtualAxis(joystick, 5, short.MinValue);
            Sdl.JoystickUpdate();
            return slot;
        }

        /// <summary>Presses a button (flags may be combined). LeftThumbstickUp/Down/Left/Right
        /// push the left stick fully that way; LeftTrigger/RightTrigger pull the trigger fully.</summary>
        public static void Press(int pad, Buttons button) => Set(pad, button, true);

        /// <summary>Releases what Press pressed (a stick direction returns that axis to centre).</summary>
        public static void Release(int pad, Buttons button) => Set(pad, button, false);

        /// <summary>Left stick, each axis -1..1 in XNA sense (+y is up). GamePad.GetState applies
        /// MonoGame's dead zone (0.24 per axis by default): smaller values read as 0.</summary>
        public static void LeftStick(int pad, float x, float y)
        {
            IntPtr j = Joystick(pad);
            Sdl.JoystickSetVirtualAxis(j, 0, StickRaw(x));
            Sdl.JoystickSetVirtualAxis(j, 1, StickRaw(-y)); // SDL's y is +down
            Sdl.JoystickUpdate();
        }

        /// <summary>Right trigger 0..1 (any value above 0 also reads as Buttons.RightTrigger).</summary>
        public static void RightTrigger(int pad, float value)
        {
            Sdl.JoystickSetVirtualAxis(Joystick(pad), 5, TriggerRaw(value));
            Sdl.JoystickUpdate();
        }

        /// <summary>Detaches one pad (MonoGame drops it at its next event pump).</summary>
        public static void Detach(int pad)
        {
            if (pad < 0 || pad >= MaxPads) throw new ArgumentOutOfRangeException(nameof(pad));
            int id = Slots[pad];
            Slots[pad] = -1;
            if (id < 0 || !Sdl.IsRunning()) return;
            IntPtr j = Sdl.JoystickFromInstanceID(id);
            if (j != IntPtr.Zero) Sdl.JoystickClose(j);
            for (int i = Sdl.NumJoysticks() - 1; i >= 0; i--)
                if (Sdl.JoystickGetDeviceInstanceID(i) == id) { Sdl.JoystickDetachVirtual(i); break; }
        }

        /// <summary>Detaches every pad. Safe at any time, also after the Game was disposed
        /// (SDL_Quit already destroyed the pads then) or from a later Game.</summary>
        public static void DetachAll()
        {
            for (int pad = 0; pad < MaxPads; pad++) Detach(pad);
        }

        private static void Set(int pad, Buttons buttons, bool down)
        {
            IntPtr j = Joystick(pad);
            foreach (Buttons b in Enum.GetValues(typeof(Buttons)))
            {
                if (b == Buttons.None || (buttons & b) != b) continue;
                switch (b)
                {
                    case Buttons.LeftThumbstickUp: Sdl.JoystickSetVirtualAxis(j, 1, StickRaw(down ? -1f : 0f)); break;
                    case Buttons.LeftThumbstickDown: Sdl.JoystickSetVirtualAxis(j, 1, StickRaw(down ? 1f : 0f)); break;
                    case Buttons.LeftThumbstickLeft: Sdl.JoystickSetVirtualAxis(j, 0, StickRaw(down ? -1f : 0f)); break;
                    case Buttons.LeftThumbstickRight: Sdl.JoystickSetVirtualAxis(j, 0, StickRaw(down ? 1f : 0f)); break;
                    case Buttons.LeftTrigger: Sdl.JoystickSetVirtualAxis(j, 4, TriggerRaw(down ? 1f : 0f)); break;
                    case Buttons.RightTrigger: Sdl.JoystickSetVirtualAxis(j, 5, TriggerRaw(down ? 1f : 0f)); break;
                    default:
                        int sdlButton = SdlButton(b);
                        if (sdlButton < 0) throw new ArgumentException("GamePadStandIn: unsupported button " + b);
                        Sdl.JoystickSetVirtualButton(j, sdlButton, (byte)(down ? 1 : 0));
                        break;
                }
            }
            Sdl.JoystickUpdate();
        }

        private static int SdlButton(Buttons b) => b switch
        {
            Buttons.A => 0, Buttons.B => 1, Buttons.X => 2, Buttons.Y => 3,
            Buttons.Back => 4, Buttons.BigButton => 5, Buttons.Start => 6,
            Buttons.LeftStick => 7, Buttons.RightStick => 8,
            Buttons.LeftShoulder => 9, Buttons.RightShoulder => 10,
            Buttons.DPadUp => 11, Buttons.DPadDown => 12, Buttons.DPadLeft => 13, Buttons.DPadRight => 14,
            _ => -1,
        };

        // MonoGame reads raw/32768 below 0 and raw/32767 above: this is its inverse.
        private static short StickRaw(float v)
        {
            v = MathHelper.Clamp(v, -1f, 1f);
            return (short)MathF.Round(v < 0 ? v * 32768f : v * 32767f);
        }

        private static short TriggerRaw(float v) =>
            (short)MathF.Round(-32768f + MathHelper.Clamp(v, 0f, 1f) * 65535f);

        private static void DropStale()
        {
            for (int pad = 0; pad < MaxPads; pad++)
                if (Slots[pad] >= 0 && (!Sdl.IsRunning() || Sdl.JoystickFromInstanceID(Slots[pad]) == IntPtr.Zero))
                    Slots[pad] = -1;
        }

        private static IntPtr Joystick(int pad)
        {
            if (pad < 0 || pad >= MaxPads) throw new ArgumentOutOfRangeException(nameof(pad));
            Sdl.EnsureRunning();
            IntPtr j = Slots[pad] < 0 ? IntPtr.Zero : Sdl.JoystickFromInstanceID(Slots[pad]);
            if (j == IntPtr.Zero) throw new InvalidOperationException("GamePadStandIn: pad " + pad + " is not attached.");
            return j;
        }

        // The libSDL2 MonoGame loaded: the handle in MonoGame's own (internal) Sdl class,
        // else the same search MonoGame's FuncLoader does (dlopen of a loaded path returns its handle).
        private static class Sdl
        {
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int AttachVirtualFn(int type, int naxes, int nbuttons, int nhats);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int IntFn(int value);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int NoArgIntFn();
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate uint WasInitFn(uint flags);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate IntPtr IntToPtrFn(int value);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int PtrToIntFn(IntPtr joystick);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate void PtrFn(IntPtr joystick);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate void VoidFn();
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate IntPtr ErrorFn();
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int SetAxisFn(IntPtr joystick, int axis, short value);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int SetButtonFn(IntPtr joystick, int button, byte value);

            private static readonly IntPtr Lib = FindLibrary();
            public static readonly AttachVirtualFn JoystickAttachVirtual = Fn<AttachVirtualFn>("SDL_JoystickAttachVirtual");
            public static readonly IntFn JoystickDetachVirtual = Fn<IntFn>("SDL_JoystickDetachVirtual");
            public static readonly IntToPtrFn JoystickOpen = Fn<IntToPtrFn>("SDL_JoystickOpen");
            public static readonly PtrFn JoystickClose = Fn<PtrFn>("SDL_JoystickClose");
            public static readonly PtrToIntFn JoystickInstanceID = Fn<PtrToIntFn>("SDL_JoystickInstanceID");
            public static readonly IntToPtrFn JoystickFromInstanceID = Fn<IntToPtrFn>("SDL_JoystickFromInstanceID");
            public static readonly IntFn JoystickGetDeviceInstanceID = Fn<IntFn>("SDL_JoystickGetDeviceInstanceID");
            public static readonly NoArgIntFn NumJoysticks = Fn<NoArgIntFn>("SDL_NumJoysticks");
            public static readonly SetAxisFn JoystickSetVirtualAxis = Fn<SetAxisFn>("SDL_JoystickSetVirtualAxis");
            public static readonly SetButtonFn JoystickSetVirtualButton = Fn<SetButtonFn>("SDL_JoystickSetVirtualButton");
            public static readonly VoidFn JoystickUpdate = Fn<VoidFn>("SDL_JoystickUpdate");
            private static readonly WasInitFn WasInit = Fn<WasInitFn>("SDL_WasInit");
            private static readonly ErrorFn GetError = Fn<ErrorFn>("SDL_GetError");

            private const uint InitJoystick = 0x200;

            public static bool IsRunning() => (WasInit(InitJoystick) & InitJoystick) != 0;

            public static void EnsureRunning()
            {
                if (!IsRunning())
                    throw new InvalidOperationException("GamePadStandIn: SDL is not running; construct the Game first.");
            }

            public static string Error() => Marshal.PtrToStringUTF8(GetError()) ?? "";

            private static T Fn<T>(string name) where T : Delegate =>
                Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(Lib, name));

            private static IntPtr FindLibrary()
            {
                FieldInfo field = typeof(Game).Assembly.GetType("Sdl")?.GetField("NativeLibrary", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (field?.GetValue(null) is IntPtr handle && handle != IntPtr.Zero)
                    return handle;

                string name = OperatingSystem.IsWindows() ? "SDL2.dll"
                    : OperatingSystem.IsMacOS() ? "libSDL2-2.0.0.dylib" : "libSDL2-2.0.so.0";
                string rid = (OperatingSystem.IsWindows() ? "win" : OperatingSystem.IsMacOS() ? "osx" : "linux")
                    + (OperatingSystem.IsMacOS() ? "" : Environment.Is64BitProcess ? "-x64" : "-x86");
                string dir = Path.GetDirectoryName(AppContext.BaseDirectory) ?? "./";
                foreach (string path in new[]
                {
                    Path.Combine(dir, Environment.Is64BitProcess ? "x64" : "x86", name),
                    Path.Combine(dir, "runtimes", rid, "native", name),
                    Path.Combine(dir, name),
                    name,
                })
                {
                    if (NativeLibrary.TryLoad(path, out IntPtr h)) return h;
                }
                throw new DllNotFoundException("GamePadStandIn: " + name + " not found.");
            }
        }
    }
}
