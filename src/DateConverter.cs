/*
 * Turns a local-time field into month, day and quarter-hour keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FaceApp
{
    class DateConverter
    {
        public List<string> convertColumnLocalTimeToList(string localTime)
        {
            DateTime dateTime = DateTime.ParseExact(localTime, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            // The minutes are floored to 00, 15, 30 or 45.
            dateTime = dateTime.AddMinutes(-(dateTime.Minute % 15));
            // The format drops the seconds: 2024/12/31 10:14:59 floors to 10:00:59 and gives
            // 202412, 31 and 1000.
            return dateTime.ToString("yyyyMM dd HHmm", CultureInfo.InvariantCulture).Split(' ').ToList();
        }
    }
}
