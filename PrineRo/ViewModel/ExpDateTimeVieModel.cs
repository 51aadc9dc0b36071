/*
 * Pairs each value in expireArray with the label at the same index in ExpiryTimeArray, so "60"
 * goes with "1 Hour". The pairs become ExpiryTime entries, and a caller can look an entry up by
 * its label.
 */
using PrineRo.Model;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.ViewModel
{
    public class ExpDateTimeVieModel : PropertyNotifier
    {
        public string[] expireArray = new string[] { "1", "10", "30", "60", "240", "600", "1440", "10080", "21600", "43200", "64800" };
        public string[] ExpiryTimeArray = new string[] { "1 Minute", "10 Minutes", "Default Time (30 Minutes)", "1 Hour", "4 Hours", "10 Hours", "1 Day", "7 Days", "15 Days", "30 Days", "45 Days" };

        public List<ExpiryTime> ExpiryList = new List<ExpiryTime>();

        public ExpDateTimeVieModel()
        {
            // The two arrays are read by the same index, so they must keep matching order. A
            // shorter ExpiryTimeArray throws IndexOutOfRangeException here.
            for (int i = 0; i < expireArray.Length; i++)
            {
                ExpiryList.Add(new ExpiryTime()
                {
                    ExpiryOnNumber = expireArray[i],
                    ExpiryOnWord = ExpiryTimeArray[i],
                });
            }
        }

        public ExpiryTime getExpiryTime(string _word)
        {
            // Matches the label exactly. It returns null when no label matches and the first entry
            // when labels repeat.
            return ExpiryList.Where(x => x.ExpiryOnWord == _word).FirstOrDefault();
        }
    }
}
