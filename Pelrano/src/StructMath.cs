using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Pelrano
{
    public static class MathFloat
    {
        /// <summary>
        /// Maps input into 0..1, e.g. the range 10..20 with input 15 gives 0.5. Results are not
        /// clamped.
        /// </summary>
        public static float Remap(float minInput, float maxInput, float input)
        {
            return Remap(0f, 1f, minInput, maxInput, input);
        }

        public static float Remap(float minOutput, float maxOutput, float minInput, float maxInput,
            float input)
        {
            // Equal minInput and maxInput divide by zero, giving infinity or NaN.
            return (input - minInput) / (maxInput - minInput) * (maxOutput - minOutput) +
                   minOutput;
        }

        /// <summary>
        /// Piecewise linear, with inputs up to medInput on the lower segment. For example, outputs
        /// 0, 0.5, 1 over inputs 0, 10, 100 map 55 to 0.75.
        /// </summary>
        public static float Remap(float minOutput, float medOutput, float maxOutput, float minInput,
            float medInput, float maxInput, float input)
        {
            // Calculate the default output range size
            float outputRange = maxOutput - minOutput;

            // Adjust the output range according to the input options
            switch (input <= medInput ? -1 : 1)
            {
                case -1:
                    // From here on, outputRange holds a slope in output per input unit, not a
                    // range size.
                    outputRange = (medOutput - minOutput) / (medInput - minInput);
                    break;
                case 1:
                    outputRange = (maxOutput - medOutput) / (maxInput - medInput);
                    minInput = medInput;
                    minOutput = medOutput;
                    break;
            }

            // Calculate the corresponding output value
            float output = (input - minInput) * outputRange + minOutput;

            // Return the result
            return output;
        }
    }

    public static class MathInt
    {
        public static int LerpUnclamped(float a, float b, float t)
        {
            // The cast truncates toward zero, e.g. 0..3 at 0.5 gives 1.
            return (int)(a + (b - a) * t);
        }

        // For example (-9, 5) will return 1
        public static int Repeat(int value, int length)
        {
            // C# % keeps the dividend's sign, so negative values are shifted into 0..length-1. A
            // length of zero throws.
            return value < 0 ? (length + (value % length)) % length : value % length;
        }
    }
    
    public static class MathVector2 {
        /// <summary>
        /// 0 gives (1,0) and 90 gives about (0,1), going counter-clockwise on the unit circle.
        /// </summary>
        public static Vector2 GetCirclePoint(float degree) {
            float x = Mathf.Cos(degree * Mathf.Deg2Rad);
            float y = Mathf.Sin(degree * Mathf.Deg2Rad);
            return new Vector2(x, y);
        }
    }
}
