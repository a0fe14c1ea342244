// Stand-in for the link to the RobotC emulator that runs the robot's program (a host program that
// is not rebuilt here). It keeps the emulator's state, the platform, the simulation state, the
// simulation-reset flag and the binder variables; a host (the start, a test) sets them as the
// emulator would, and a requested emulator state takes effect at once.
using System.Collections.Generic;

public enum TEmulatorState
{
    esStopped = 0,
    esRunning = 1,
    esPaused = 2,
    esTryingToConnect = 3,
}

public enum TSimulationState
{
    ssStopped,
    ssRunning,
}

public enum TPlatformType
{
    Unknown,
    NXT,
    EV3,
    NXT_EDU_NINJABOT,
    NXT_ONLY,
    VEX_IQ,
    VEX_EDR,
}

public enum TBinderVariableKey
{
    Color,
    EV3LEDColor,
}

public static class BinderData
{
    static readonly Dictionary<TBinderVariableKey, Dictionary<int, int[]>> variables = new Dictionary<TBinderVariableKey, Dictionary<int, int[]>>();

    public static TEmulatorState EmulatorState { get; set; }
    public static TPlatformType PlatformType { get; set; }
    public static TSimulationState SimulationState { get; set; }

    /// <summary>Set by the emulator when it reset the simulation, as when a program is downloaded.</summary>
    public static bool SimulationReset { get; set; }

    public static void RequestEmulatorState(TEmulatorState state)
    {
        EmulatorState = state;
    }

    /// <summary>True once after each reset of the simulation.</summary>
    public static bool CheckForSimulationReset()
    {
        bool reset = SimulationReset;
        SimulationReset = false;
        return reset;
    }

    static int[] Values(TBinderVariableKey key, int number)
    {
        Dictionary<int, int[]> numbers;
        if (!variables.TryGetValue(key, out numbers)) variables[key] = numbers = new Dictionary<int, int[]>();
        int[] values;
        if (!numbers.TryGetValue(number, out values)) numbers[number] = values = new int[8];
        return values;
    }

    /// <summary>Sets entry index of the emulator's variable, as the robot's program does.</summary>
    public static void SetVariable(TBinderVariableKey key, int number, int index, int value)
    {
        Values(key, number)[index] = value;
    }

    /// <summary>Puts the emulator back to its start: stopped, no platform, no reset, no variables.</summary>
    public static void Reset()
    {
        EmulatorState = TEmulatorState.esStopped;
        PlatformType = TPlatformType.Unknown;
        SimulationState = TSimulationState.ssStopped;
        SimulationReset = false;
        variables.Clear();
    }

    public class Variable
    {
        readonly TBinderVariableKey key;
        readonly int number;

        public Variable(TBinderVariableKey key, int number)
        {
            this.key = key;
            this.number = number;
        }

        public Entry this[int index]
        {
            get { return new Entry(Values(key, number), index); }
        }

        public class Entry
        {
            readonly int[] values;
            readonly int index;

            internal Entry(int[] values, int index)
            {
                this.values = values;
                this.index = index;
            }

            public int Value { get { return values[index]; } }
        }
    }
}
