/*
 * Converts age units to days, formats a DateTime as text and parses date strings in several
 * layouts back to a DateTime. StringToDate picks ParseDate for an en-US culture and ParseEuroDate
 * for any other. Both parsers rebuild the input as a yyyy-MM-dd string and hand it to
 * DateTime.Parse. Failures inside ParseDate, and any failure reached through StringToDate, give
 * default(DateTime) instead of throwing, so callers must test for that value. ConvertDaysToUnit
 * and ConvertDaysToTimeLength turn a day count into a unit count or a display string.
 */
using System;



namespace PMxCoreData

{
    /// <summary>
    /// Manages conversions of differing date formats, and general definitions for static attributes of dates
    /// </summary>
    public static class PMxDates
    {
        // Converts AgeClassUnitType into days
        public static double ConvertUnitToDays(AgeClassUnitType unit)
        {
            switch (unit)
            {
                case AgeClassUnitType.days: return 1;
                case AgeClassUnitType.weeks: return 7;
                // A month is a year of 365.25 days split in twelve, 365.25 / 12 = 30.4375 days,
                // and a decade is ten such years.
                case AgeClassUnitType.months: return 30.4375;
                case AgeClassUnitType.years: return 365.25;
                case AgeClassUnitType.decades: return 3652.5;
                // Any unit not listed throws rather than giving a factor, so ConvertDaysToUnit
                // throws for it too.
                default: throw new Exception("PMxCoreData.AgeClassUnitError");

            }
        }

        // Converts a date object to a string YYYYMMDD
        public static string DateToString(DateTime ddate)
        {
            // The year is not padded, but the month and day take two digits: 5 Aug 2000 gives
            // "20000805", which is the undelimited layout ParseDate slices back apart.
            return ddate.Year.ToString() + ddate.Month.ToString("00") + ddate.Day.ToString("00");
        }


        public static string DateAsYYYY_MM_DD(DateTime ddate)
        {
            // Same padding with hyphens, 5 Aug 2000 giving "2000-08-05", the layout that
            // ParseDate's hyphen branch reads.
            return ddate.Year.ToString() + "-" + ddate.Month.ToString("00") + "-" + ddate.Day.ToString("00");
        }

        // Converts "15 Aug 2000" to YYYYMMDD
        public static DateTime StringToDate(string date, System.IFormatProvider culture)
        {

            // CultureInfo's ToString returns the culture name, so only exactly "en-US" reads dates
            // month first; every other culture, other English ones included, reads day first.
            if (culture.ToString() == "en-US")
            {
                // familiar conversion
                return ParseDate(date);

            }
            else
            {
                // the US English software expects only this type of cultures to be encountered
                try
                {
                    // A split into fewer than three parts throws here, and the catch turns it into
                    // default(DateTime).
                    return ParseEuroDate(date);
                }
                catch (Exception)
                {
                    return default(DateTime);

                }
            }
        }

        // Converts 15/08/2000 to YYYYMMDD
        public static DateTime ParseEuroDate(string edate)
        {
            // Input shorter than eight characters after trimming, or with no slash, is rejected
            // before it is split.
            if (edate.Trim().Length < 8) return default(DateTime);
            if (!edate.Contains("/")) return default(DateTime);
            char[] parser = { ' ', '/' };
            // Splitting on space and slash turns "15/08/2000" into ["15","08","2000"], so index 2
            // is the year, 1 the month and 0 the day.
            string[] sarray = edate.Split(parser);
            string sdate = sarray[2] + "-";
            // Single-digit parts are zero-padded, so "5/8/2000" becomes "2000-08-05".
            if (sarray[1].Length == 1)
            {
                sdate = sdate + "0" + sarray[1] + "-";
            }
            else
            {
                sdate = sdate + sarray[1] + "-";
            }
            if (sarray[0].Length == 1)
            {
                sdate = sdate + "0" + sarray[0];
            }
            else
            {
                sdate = sdate + sarray[0];
            }
            DateTime ddate;
            try
            {
                // An impossible date such as "31/02/2000" fails here and comes back as
                // default(DateTime).
                ddate = DateTime.Parse(sdate);
            }
            catch
            {
                ddate = default(DateTime);
            }
            return ddate;
        }


        // Converts 15 Aug 2000 or 2000-08-15 to YYYYMMDD (System.DateTime format)
        public static DateTime ParseDate(string sdate)
        {

            // Space, slash and hyphen all split the string, so a value that mixes them still
            // breaks into day, month and year parts.
            char[] parser = { ' ', '/', '-' };

            string[] sarray;

            DateTime date;



            // Every failure below, including too few parts after a split, lands in the catch and
            // yields default(DateTime).
            try
            {

                // remove extra blanks on either side
                sdate = sdate.Trim();

                // assume only the year is given
                if (sdate.Length == 4)
                {
                    // A four-character string is taken as a bare year and gives January 1: "1998"
                    // becomes 1998-01-01.
                    date = DateTime.Parse(sdate + "-01-01");
                    return date;
                }

                // at least 8 long is OK
                if (sdate.Length < 8) return default(DateTime);


                // The separator chooses the layout, tested in the order slash, hyphen, space; a
                // string holding a slash is read month first even if it also has a hyphen.
                if (sdate.Contains("/"))
                {

                    // assume MM/dd/yyyy format
                    sarray = sdate.Split(parser);

                    // "8/15/2000" splits to ["8","15","2000"] and is rebuilt as "2000-08-15".
                    sdate = sarray[2] + "-";



                    if (sarray[0].Length == 1)
                    {
                        sdate = sdate + "0" + sarray[0] + "-";

                    }
                    else
                    {
                        sdate = sdate + sarray[0] + "-";
                    }
                    if (sarray[1].Length == 1)
                    {
                        sdate = sdate + "0" + sarray[1];

                    }
                    else
                    {
                        sdate = sdate + sarray[1];
                    }

                }
                else if (sdate.Contains("-"))
                {

                    // assume yyyy-MM-dd or yyyy-MMM-dd format
                    sarray = sdate.Split(parser);

                    string sm = sarray[1].Trim();

                    // Month names of three or more letters are matched on their first three
                    // letters, ignoring case, so "2000-aug-15" becomes "2000-08-15"; an unknown
                    // name stays as written and DateTime.Parse decides.
                    if (sm.Length > 2)
                    {

                        switch (sm.ToUpper().Substring(0, 3))
                        {
                            case "JAN":
                                sm = "01"; break;
                            case "FEB":
                                sm = "02"; break;
                            case "MAR":
                                sm = "03"; break;
                            case "APR":
                                sm = "04"; break;
                            case "MAY":
                                sm = "05"; break;
                            case "JUN":
                                sm = "06"; break;
                            case "JUL":
                                sm = "07"; break;
                            case "AUG":
                                sm = "08"; break;
                            case "SEP":
                                sm = "09"; break;
                            case "OCT":
                                sm = "10"; break;
                            case "NOV":
                                sm = "11"; break;
                            case "DEC":
                                sm = "12"; break;

                        }
                    }
                    sdate = sarray[0] + "-";

                    if (sm.Length == 1)
                    {
                        sdate = sdate + "0" + sm + "-";

                    }
                    else
                    {
                        sdate = sdate + sm + "-";
                    }

                    // The day is padded like the month, so "2000-8-5" becomes "2000-08-05".
                    if (sarray[2].Length == 1)
                    {
                        sdate = sdate + "0" + sarray[2];

                    }
                    else
                    {
                        sdate = sdate + sarray[2];
                    }




                }
                else if (sdate.Contains(" "))
                {

                    // assume dd MMM yyyy format
                    sarray = sdate.Split(' ');

                    sdate = sarray[2] + "-";


                    // Substring needs a month word of at least three characters; a shorter one
                    // throws and the result is default(DateTime).
                    string sm = sarray[1].ToUpper().Substring(0, 3);

                    string snm = sarray[1].Trim();

                    // snm keeps the raw word unless it is a known month, so "15 Aug 2000" gives
                    // "2000-08-15".
                    switch (sm)
                    {
                        case "JAN":
                            snm = "01"; break;
                        case "FEB":
                            snm = "02"; break;
                        case "MAR":
                            snm = "03"; break;
                        case "APR":
                            snm = "04"; break;
                        case "MAY":
                            snm = "05"; break;
                        case "JUN":
                            snm = "06"; break;
                        case "JUL":
                            snm = "07"; break;
                        case "AUG":
                            snm = "08"; break;
                        case "SEP":
                            snm = "09"; break;
                        case "OCT":
                            snm = "10"; break;
                        case "NOV":
                            snm = "11"; break;
                        case "DEC":
                            snm = "12"; break;

                    }
                    if (snm.Length == 1)
                    {
                        sdate = sdate + "0" + snm + "-";

                    }
                    else
                    {
                        sdate = sdate + snm + "-";
                    }
                    if (sarray[0].Length == 1)
                    {
                        sdate = sdate + "0" + sarray[0];

                    }
                    else
                    {
                        sdate = sdate + sarray[0];
                    }

                }

                else
                {
                    // put it in the format that System.DateTime needs
                    sdate = sdate.Substring(0, 4) + "-" + sdate.Substring(4, 2) + "-" + sdate.Substring(6, 2);

                }


                // The hyphen-free, space-free branch above slices an eight-digit string such as
                // "20000815" into "2000-08-15" before it is parsed here.
                date = DateTime.Parse(sdate);
            }

            catch
            {
                // default(DateTime) is 1 January 0001, the value that marks a failed parse to
                // callers.
                date = default(DateTime);
            }

            return date;

        }

        //  Convert a AgeClassConstraint range to its value in another unit
        static public double ConvertDaysToUnit(int ageDays, AgeClassUnitType unit)
        {
            // The int count is divided as a double, so the result keeps its fraction: 45 days in
            // months is 45 / 30.4375, about 1.48.
            double ageConverted = ageDays / (PMxDates.ConvertUnitToDays(unit));
            return ageConverted;

        }


        // Convert days to a string  Y M D - only for display
        public static string ConvertDaysToTimeLength(double days)
        {

            // It uses a 365-day year and a 30.42-day month, not the ConvertUnitToDays factors; 400
            // days gives 1 year, 35 % 365 = 35 days, 35 / 30.42 = 1 month and 35 % 30.42 = 4 days,
            // "1Y 1M 4D".
            int iYears = (int)(days / 365.0);

            int iMonths = (int)((days % 365) / 30.42);

            int iDays = (int)((days % 365) % 30.42);

            return iYears.ToString() + "Y " + iMonths.ToString() + "M " + iDays.ToString() + "D";

        }





    }

}
