/*
 * Converts between a 16-entry bool selection and a ushort bit field, and between a low-bit mask
 * and its count of set bits.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    static class SensorHelper
    {
        /// <summary>
        /// Walks from index 15 down, shifting left before adding each bit, so selection[0] lands in
        /// bit 0. For example, true at 0 and 2 gives 5. The array needs at least 16 entries.
        /// </summary>
        internal static ushort SensorSelectionToUInt16(bool[] selection)
        {
            uint result = 0;

            for (int i = 15; i >= 0; i--)
            {
                result = result << 1;
                if (selection[i])
                    result |= 1;
            }

            return System.Convert.ToUInt16(result);
        }

        /// <summary>
        /// Does the reverse of SensorSelectionToUInt16: bit i of value sets or clears selection[i],
        /// overwriting the caller's array in place.
        /// </summary>
        internal static void UInt16ToSensorSelection(ushort value, bool[] selection)
        {
            uint newValue = value;
            int i;

            for (i = 0; i < 16; i++)
            {

                if ((newValue & 1) == 1)
                {
                    if (!selection[i])
                        selection[i] = true;
                }
                else
                {
                    if (selection[i])
                        selection[i] = false;
                }
                newValue = newValue >> 1;
            }
        }

        /// <summary>
        /// Counts the set bits in all 16 positions, for example 0x000B gives 3.
        /// </summary>
        internal static ushort SensorMaskToUInt16(ushort sensorMask)
        {
            uint result = 0;
            for (int i = 0; i < 16; i++)
            {
                if ((sensorMask & 1) == 1)
                    result++;
                sensorMask = (ushort)(sensorMask >> 1);
            }
            return System.Convert.ToUInt16(result);
        }

        internal static ushort UInt16ToSensorMask(ushort value)
        {
            ushort result = 0;
            // Builds value ones from bit 0 up, for example 3 gives 0x0007. Above 16, the ushort
            // cast drops the top bit on each pass and the result stays 0xFFFF.
            for (int i = 0; i < value; i++)
            {
                result = (ushort)(result << 1);
                result |= 1;
            }
            return System.Convert.ToUInt16(result);
        }

        static readonly List<IDataElement> _SetDataElements = new List<IDataElement>();

    }
}
