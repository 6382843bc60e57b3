/*
 * Looks up a challenge name and builds a new Dictionary<string, int> of keys and counts for it, or
 * returns null when no case matches the name. The single static method keeps no state. Each call
 * logs the name, creates a fresh dictionary inside the matching case, fills it with Add calls and
 * returns it, so callers may change the result without affecting later calls. Entries use keys
 * beginning with CAC_ and UAC_. In nearly every case the CAC_ value equals the number of UAC_
 * keys; for example, the first case has CAC_ 27 against 27 UAC_COL keys.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AchievementCardInfo
{
    /// <summary>
    /// Nothing is cached, so two calls with the same name give two separate dictionaries with equal
    /// contents. A null or unmatched name yields null, so callers must check the result before
    /// reading entries. Dictionary does not promise any enumeration order, so code that needs the
    /// keys in a set order should sort them itself.
    /// </summary>
    public static Dictionary<string, int> GetDiccionaryDataByChallenge(string nameChallenge)
    {
        // The log runs before the switch, so every lookup leaves a console line, including lookups
        // that end in null. Concatenating a null name just leaves nothing after the space, so the
        // logging step does not throw.
        Debug.Log("<ac> GetDiccionaryDataByChallenge() " + nameChallenge);
        // The switch compares strings exactly and case-sensitively, and a null name goes to
        // default. Two identical case labels would not compile. All case sections share one scope,
        // so each section declares its own uniquely named local. Reusing a name such as
        // dictionary01 in a later section would be a compile error.
        switch (nameChallenge)
        {
            // CAC_MOIL is 27. The UAC_COL keys run from suffix A to Z plus NN, which is 26 + 1 =
            // 27 keys worth 1 each. Both the number of UAC_ keys and their sum come to 27.
            case "LIN_VIS_1_Cards":
                Dictionary<string, int> dictionary01 = new Dictionary<string, int>();
                dictionary01.Add("CAC_MOIL", 27);
                dictionary01.Add("UAC_COLA", 1);
                dictionary01.Add("UAC_COLB", 1);
                dictionary01.Add("UAC_COLC", 1);
                dictionary01.Add("UAC_COLD", 1);
                dictionary01.Add("UAC_COLE", 1);
                dictionary01.Add("UAC_COLF", 1);
                dictionary01.Add("UAC_COLG", 1);
                dictionary01.Add("UAC_COLH", 1);
                dictionary01.Add("UAC_COLI", 1);
                dictionary01.Add("UAC_COLJ", 1);
                dictionary01.Add("UAC_COLK", 1);
                dictionary01.Add("UAC_COLL", 1);
                dictionary01.Add("UAC_COLM", 1);
                dictionary01.Add("UAC_COLN", 1);
                dictionary01.Add("UAC_COLO", 1);
                dictionary01.Add("UAC_COLP", 1);
                dictionary01.Add("UAC_COLQ", 1);
                dictionary01.Add("UAC_COLR", 1);
                dictionary01.Add("UAC_COLS", 1);
                dictionary01.Add("UAC_COLT", 1);
                dictionary01.Add("UAC_COLU", 1);
                dictionary01.Add("UAC_COLV", 1);
                dictionary01.Add("UAC_COLW", 1);
                dictionary01.Add("UAC_COLX", 1);
                dictionary01.Add("UAC_COLY", 1);
                dictionary01.Add("UAC_COLZ", 1);
                dictionary01.Add("UAC_COLNN", 1);
                return dictionary01;
            // Here a single UAC_ key holds the whole count of 26 instead of one key per item.
            // CAC_RWWS is 1, matching the one UAC_ key.
            case "LIN_VIS_2_Space":
                Dictionary<string, int> dictionary02 = new Dictionary<string, int>();
                dictionary02.Add("CAC_RWWS", 1);
                dictionary02.Add("UAC_RWWS", 26);
                return dictionary02;
            // CAC_ILF is 52. The UAC_IFM keys come in two runs, worth 1 each. The first run is
            // single suffixes A to Z plus NN, and the second is AA to AZ plus ANN.
            case "LIN_VIS_1_Monster_Letters":
                Dictionary<string, int> dictionary03 = new Dictionary<string, int>();
                dictionary03.Add("CAC_ILF", 52);
                dictionary03.Add("UAC_IFMA", 1);
                dictionary03.Add("UAC_IFMB", 1);
                dictionary03.Add("UAC_IFMC", 1);
                dictionary03.Add("UAC_IFMD", 1);
                dictionary03.Add("UAC_IFME", 1);
                dictionary03.Add("UAC_IFMF", 1);
                dictionary03.Add("UAC_IFMG", 1);
                dictionary03.Add("UAC_IFMH", 1);
                dictionary03.Add("UAC_IFMI", 1);
                dictionary03.Add("UAC_IFMJ", 1);
                dictionary03.Add("UAC_IFMK", 1);
                dictionary03.Add("UAC_IFML", 1);
                dictionary03.Add("UAC_IFMM", 1);
                dictionary03.Add("UAC_IFMN", 1);
                dictionary03.Add("UAC_IFMO", 1);
                dictionary03.Add("UAC_IFMP", 1);
                dictionary03.Add("UAC_IFMQ", 1);
                dictionary03.Add("UAC_IFMR", 1);
                dictionary03.Add("UAC_IFMS", 1);
                dictionary03.Add("UAC_IFMT", 1);
                dictionary03.Add("UAC_IFMU", 1);
                dictionary03.Add("UAC_IFMV", 1);
                dictionary03.Add("UAC_IFMW", 1);
                dictionary03.Add("UAC_IFMX", 1);
                dictionary03.Add("UAC_IFMY", 1);
                dictionary03.Add("UAC_IFMZ", 1);
                dictionary03.Add("UAC_IFMNN", 1);
                // The two-letter suffixes keep these keys distinct from the single-letter ones
                // above, such as UAC_IFMA. Any repeated key would make Add throw ArgumentException
                // when this case runs.
                dictionary03.Add("UAC_IFMAA", 1);
                dictionary03.Add("UAC_IFMAB", 1);
                dictionary03.Add("UAC_IFMAC", 1);
                dictionary03.Add("UAC_IFMAD", 1);
                dictionary03.Add("UAC_IFMAE", 1);
                dictionary03.Add("UAC_IFMAF", 1);
                dictionary03.Add("UAC_IFMAG", 1);
                dictionary03.Add("UAC_IFMAH", 1);
                dictionary03.Add("UAC_IFMAI", 1);
                dictionary03.Add("UAC_IFMAJ", 1);
                dictionary03.Add("UAC_IFMAK", 1);
                dictionary03.Add("UAC_IFMAL", 1);
                dictionary03.Add("UAC_IFMAM", 1);
                dictionary03.Add("UAC_IFMAN", 1);
                dictionary03.Add("UAC_IFMAO", 1);
                dictionary03.Add("UAC_IFMAP", 1);
                dictionary03.Add("UAC_IFMAQ", 1);
                dictionary03.Add("UAC_IFMAR", 1);
                dictionary03.Add("UAC_IFMAS", 1);
                dictionary03.Add("UAC_IFMAT", 1);
                dictionary03.Add("UAC_IFMAU", 1);
                dictionary03.Add("UAC_IFMAV", 1);
                dictionary03.Add("UAC_IFMAW", 1);
                dictionary03.Add("UAC_IFMAX", 1);
                dictionary03.Add("UAC_IFMAY", 1);
                dictionary03.Add("UAC_IFMAZ", 1);
                dictionary03.Add("UAC_IFMANN", 1);
                return dictionary03;
            // CAC_SMOI is 27, and the UAC_SPI keys cover A to Z plus NN: 26 + 1 = 27 keys at 1
            // each.
            case "LIN_VIS_1_Alphabet_Spiral":
                Dictionary<string, int> dictionary04 = new Dictionary<string, int>();
                dictionary04.Add("CAC_SMOI", 27);
                dictionary04.Add("UAC_SPIA", 1);
                dictionary04.Add("UAC_SPIB", 1);
                dictionary04.Add("UAC_SPIC", 1);
                dictionary04.Add("UAC_SPID", 1);
                dictionary04.Add("UAC_SPIE", 1);
                dictionary04.Add("UAC_SPIF", 1);
                dictionary04.Add("UAC_SPIG", 1);
                dictionary04.Add("UAC_SPIH", 1);
                dictionary04.Add("UAC_SPII", 1);
                dictionary04.Add("UAC_SPIJ", 1);
                dictionary04.Add("UAC_SPIK", 1);
                dictionary04.Add("UAC_SPIL", 1);
                dictionary04.Add("UAC_SPIM", 1);
                dictionary04.Add("UAC_SPIN", 1);
                dictionary04.Add("UAC_SPIO", 1);
                dictionary04.Add("UAC_SPIP", 1);
                dictionary04.Add("UAC_SPIQ", 1);
                dictionary04.Add("UAC_SPIR", 1);
                dictionary04.Add("UAC_SPIS", 1);
                dictionary04.Add("UAC_SPIT", 1);
                dictionary04.Add("UAC_SPIU", 1);
                dictionary04.Add("UAC_SPIV", 1);
                dictionary04.Add("UAC_SPIW", 1);
                dictionary04.Add("UAC_SPIX", 1);
                dictionary04.Add("UAC_SPIY", 1);
                dictionary04.Add("UAC_SPIZ", 1);
                dictionary04.Add("UAC_SPINN", 1);
                return dictionary04;
            // CAC_CTHM is 21. The UAC_CECS suffixes run from 0 to 20 inclusive, which gives 21
            // keys, not 20.
            case "MAT_NAT_1_Animals":
                Dictionary<string, int> dictionary12 = new Dictionary<string, int>();
                dictionary12.Add("CAC_CTHM", 21);
                dictionary12.Add("UAC_CECS0", 1);
                dictionary12.Add("UAC_CECS1", 1);
                dictionary12.Add("UAC_CECS2", 1);
                dictionary12.Add("UAC_CECS3", 1);
                dictionary12.Add("UAC_CECS4", 1);
                dictionary12.Add("UAC_CECS5", 1);
                dictionary12.Add("UAC_CECS6", 1);
                dictionary12.Add("UAC_CECS7", 1);
                dictionary12.Add("UAC_CECS8", 1);
                dictionary12.Add("UAC_CECS9", 1);
                dictionary12.Add("UAC_CECS10", 1);
                dictionary12.Add("UAC_CECS11", 1);
                dictionary12.Add("UAC_CECS12", 1);
                dictionary12.Add("UAC_CECS13", 1);
                dictionary12.Add("UAC_CECS14", 1);
                dictionary12.Add("UAC_CECS15", 1);
                dictionary12.Add("UAC_CECS16", 1);
                dictionary12.Add("UAC_CECS17", 1);
                dictionary12.Add("UAC_CECS18", 1);
                dictionary12.Add("UAC_CECS19", 1);
                dictionary12.Add("UAC_CECS20", 1);
                return dictionary12;
            // CAC_EOPC is 3, matching the three UAC_ keys. Their own values, 6 + 2 + 12, sum to
            // 20, so the CAC_ value follows the number of keys rather than their total.
            case "MAT_VIS_1_Balloons":
                Dictionary<string, int> dictionary13 = new Dictionary<string, int>();
                dictionary13.Add("CAC_EOPC", 3);
                dictionary13.Add("UAC_EOCC", 6);
                dictionary13.Add("UAC_EOCT", 2);
                dictionary13.Add("UAC_EO2C", 12);
                return dictionary13;
            // CAC_USNUC is 5, matching UAC_USN1 through UAC_USN5 at 1 each.
            case "MAT_VIS_1_Sequence":
                Dictionary<string, int> dictionary14 = new Dictionary<string, int>();
                dictionary14.Add("CAC_USNUC", 5);
                dictionary14.Add("UAC_USN1", 1);
                dictionary14.Add("UAC_USN2", 1);
                dictionary14.Add("UAC_USN3", 1);
                dictionary14.Add("UAC_USN4", 1);
                dictionary14.Add("UAC_USN5", 1);
                return dictionary14;
            // CAC_SRIN is 10. The UAC_SRIN suffixes start at 1 and end at 10, so there are ten
            // keys.
            case "MAT_VIS_1_Rings":
                Dictionary<string, int> dictionary15 = new Dictionary<string, int>();
                dictionary15.Add("CAC_SRIN", 10);
                dictionary15.Add("UAC_SRIN1", 1);
                dictionary15.Add("UAC_SRIN2", 1);
                dictionary15.Add("UAC_SRIN3", 1);
                dictionary15.Add("UAC_SRIN4", 1);
                dictionary15.Add("UAC_SRIN5", 1);
                dictionary15.Add("UAC_SRIN6", 1);
                dictionary15.Add("UAC_SRIN7", 1);
                dictionary15.Add("UAC_SRIN8", 1);
                dictionary15.Add("UAC_SRIN9", 1);
                dictionary15.Add("UAC_SRIN10", 1);
                return dictionary15;
            // CAC_CNPS10 is 9, because the UAC_CNPS suffixes run from 2 to 10: 10 − 2 + 1 = 9
            // keys.
            case "MAT_NAT_1_Cells":
                Dictionary<string, int> dictionary16 = new Dictionary<string, int>();
                // The CAC_ key also ends in 10, as UAC_CNPS10 below does. The different prefixes
                // make them separate strings, so both Add calls succeed.
                dictionary16.Add("CAC_CNPS10", 9);
                dictionary16.Add("UAC_CNPS2", 1);
                dictionary16.Add("UAC_CNPS3", 1);
                dictionary16.Add("UAC_CNPS4", 1);
                dictionary16.Add("UAC_CNPS5", 1);
                dictionary16.Add("UAC_CNPS6", 1);
                dictionary16.Add("UAC_CNPS7", 1);
                dictionary16.Add("UAC_CNPS8", 1);
                dictionary16.Add("UAC_CNPS9", 1);
                dictionary16.Add("UAC_CNPS10", 1);
                return dictionary16;
            // This is the first of three Sum_Sets levels. Each level has one CAC_SDC key set to 1
            // and one UAC_ key whose value differs by level: 6 here.
            case "MAT_VIS_1_Sum_Sets":
                Dictionary<string, int> dictionary17 = new Dictionary<string, int>();
                dictionary17.Add("CAC_SDC1", 1);
                dictionary17.Add("UAC_SDC05", 6);
                return dictionary17;
            // Level two of the Sum_Sets group: CAC_SDC2 is 1 and the single UAC_ key carries 5.
            case "MAT_VIS_2_Sum_Sets":
                Dictionary<string, int> dictionary18 = new Dictionary<string, int>();
                dictionary18.Add("CAC_SDC2", 1);
                dictionary18.Add("UAC_SDC610", 5);
                return dictionary18;
            // Level three of the Sum_Sets group: CAC_SDC3 is 1 and the single UAC_ key carries 10.
            case "MAT_VIS_3_Sum_Sets":
                Dictionary<string, int> dictionary19 = new Dictionary<string, int>();
                dictionary19.Add("CAC_SDC3", 1);
                dictionary19.Add("UAC_SDC1120", 10);
                return dictionary19;
            // The Subtraction_Sets levels mirror the Sum_Sets levels with RDC instead of SDC in
            // the keys. Here CAC_ is 1 and the UAC_ value is 6.
            case "MAT_VIS_1_Subtraction_Sets":
                Dictionary<string, int> dictionary20 = new Dictionary<string, int>();
                dictionary20.Add("CAC_RDC1", 1);
                dictionary20.Add("UAC_RDC05", 6);
                return dictionary20;
            // Level two of Subtraction_Sets: CAC_RDC2 is 1 and UAC_RDC610 carries 5, the same
            // numbers as Sum_Sets level two.
            case "MAT_VIS_2_Subtraction_Sets":
                Dictionary<string, int> dictionary21 = new Dictionary<string, int>();
                dictionary21.Add("CAC_RDC2", 1);
                dictionary21.Add("UAC_RDC610", 5);
                return dictionary21;
            // Level three of Subtraction_Sets: CAC_RDC3 is 1 and UAC_RDC1120 carries 10, the same
            // numbers as Sum_Sets level three.
            case "MAT_VIS_3_Subtraction_Sets":
                Dictionary<string, int> dictionary22 = new Dictionary<string, int>();
                dictionary22.Add("CAC_RDC3", 1);
                dictionary22.Add("UAC_RDC1120", 10);
                return dictionary22;
            // CAC_COWTS is 2, matching the two UAC_CEPM keys, which are 1 each.
            case "MAT_VIS_Comparing_Weights_1":
                Dictionary<string, int> dictionaryMAT_VIS_Comparing_Weights_1 = new Dictionary<string, int>();
                dictionaryMAT_VIS_Comparing_Weights_1.Add("CAC_COWTS", 2);
                dictionaryMAT_VIS_Comparing_Weights_1.Add("UAC_CEPMA", 1);
                dictionaryMAT_VIS_Comparing_Weights_1.Add("UAC_CEPME", 1);
                return dictionaryMAT_VIS_Comparing_Weights_1;
            // CAC_SOIC is 5, matching the five UAC_ICR keys. Their values 4 + 5 + 5 + 5 + 4 sum to
            // 23.
            case "NAT_KIN_1_Recycle":
                Dictionary<string, int> dictionary23 = new Dictionary<string, int>();
                dictionary23.Add("CAC_SOIC", 5);
                dictionary23.Add("UAC_ICRP", 4);
                dictionary23.Add("UAC_ICRG", 5);
                dictionary23.Add("UAC_ICRA", 5);
                dictionary23.Add("UAC_ICRPC", 5);
                dictionary23.Add("UAC_ICRO", 4);
                return dictionary23;
            // There is one CAC_ key and one UAC_ key, each set to 1.
            case "NAT_KIN_Recycle_Ocean_1":
                Dictionary<string, int> dictionary24 = new Dictionary<string, int>();
                dictionary24.Add("CAC_RROX", 1);
                dictionary24.Add("UAC_RITOX", 1);
                return dictionary24;
            // CAC_RLASSE is 5, and five other keys follow. Their values 3 + 5 + 2 + 2 + 2 sum to
            // 14.
            case "NAT_VIS_1_Ecosystem":
                Dictionary<string, int> dictionary26 = new Dictionary<string, int>();
                dictionary26.Add("CAC_RLASSE", 5);
                dictionary26.Add("UAC_RACDS", 3);
                dictionary26.Add("UAC_RACSA", 5);
                dictionary26.Add("UAC_RACSE", 2);
                dictionary26.Add("UAD_RACMA", 2);
                dictionary26.Add("UAC_RACPO", 2);
                return dictionary26;
            // CAC_FDE1 is 2, matching the two UAC_FEL1 keys, whose values 8 + 1 sum to 9.
            case "NAT_VIS_Sources_Energy_1":
                Dictionary<string, int> dictionary27 = new Dictionary<string, int>();
                dictionary27.Add("CAC_FDE1", 2);
                dictionary27.Add("UAC_FEL1P1", 8);
                dictionary27.Add("UAC_FEL1P2", 1);
                return dictionary27;
            // CAC_RLNM is 8, matching the eight UAC_RN keys at 1 each.
            case "MUS_LIN_1_Xylophone":
                Dictionary<string, int> dictionary28 = new Dictionary<string, int>();
                dictionary28.Add("CAC_RLNM", 8);
                dictionary28.Add("UAC_RNDO", 1);
                dictionary28.Add("UAC_RNRE", 1);
                dictionary28.Add("UAC_RNMI", 1);
                dictionary28.Add("UAC_RNFA", 1);
                dictionary28.Add("UAC_RNSOL", 1);
                dictionary28.Add("UAC_RNLA", 1);
                dictionary28.Add("UAC_RNSI", 1);
                // The trailing underscore makes this key a different string from UAC_RNDO above.
                // Without it, the second Add would throw ArgumentException for a duplicate key.
                dictionary28.Add("UAC_RNDO_", 1);
                return dictionary28;
            // CAC_OTLNM is 7, matching the seven UAC_OTLN keys. Their suffixes are C, D, E, F, G,
            // A and B, each worth 1.
            case "MUS_VIS_1_Notes_Runner":
                Dictionary<string, int> dictionary29 = new Dictionary<string, int>();
                dictionary29.Add("CAC_OTLNM", 7);
                dictionary29.Add("UAC_OTLNC", 1);
                dictionary29.Add("UAC_OTLND", 1);
                dictionary29.Add("UAC_OTLNE", 1);
                dictionary29.Add("UAC_OTLNF", 1);
                dictionary29.Add("UAC_OTLNG", 1);
                dictionary29.Add("UAC_OTLNA", 1);
                dictionary29.Add("UAC_OTLNB", 1);
                return dictionary29;
            // CAC_RIPST is 4, matching the four UAC_RIPST keys, whose values 3 + 5 + 2 + 3 sum to
            // 13.
            case "MUS_VIS_Musical_Instruments_1":
                Dictionary<string, int> dictionary30 = new Dictionary<string, int>();
                dictionary30.Add("CAC_RIPST", 4);
                dictionary30.Add("UAC_RIPSTV", 3);
                dictionary30.Add("UAC_RIPSTC", 5);
                dictionary30.Add("UAC_RIPSTP", 2);
                dictionary30.Add("UAC_RIPSTT", 3);
                return dictionary30;
            // CAC_WULM is 29. The UAC_ELU keys cover A to Z plus NN, CH and LL, so 26 + 3 = 29
            // keys at 1 each.
            case "KIN_LIN_1_Uppercase":
                Dictionary<string, int> dictionary31 = new Dictionary<string, int>();
                dictionary31.Add("CAC_WULM", 29);
                dictionary31.Add("UAC_ELUA", 1);
                dictionary31.Add("UAC_ELUB", 1);
                dictionary31.Add("UAC_ELUC", 1);
                dictionary31.Add("UAC_ELUD", 1);
                dictionary31.Add("UAC_ELUE", 1);
                dictionary31.Add("UAC_ELUF", 1);
                dictionary31.Add("UAC_ELUG", 1);
                dictionary31.Add("UAC_ELUH", 1);
                dictionary31.Add("UAC_ELUI", 1);
                dictionary31.Add("UAC_ELUJ", 1);
                dictionary31.Add("UAC_ELUK", 1);
                dictionary31.Add("UAC_ELUL", 1);
                dictionary31.Add("UAC_ELUM", 1);
                dictionary31.Add("UAC_ELUN", 1);
                dictionary31.Add("UAC_ELUO", 1);
                dictionary31.Add("UAC_ELUP", 1);
                dictionary31.Add("UAC_ELUQ", 1);
                dictionary31.Add("UAC_ELUR", 1);
                dictionary31.Add("UAC_ELUS", 1);
                dictionary31.Add("UAC_ELUT", 1);
                dictionary31.Add("UAC_ELUU", 1);
                dictionary31.Add("UAC_ELUV", 1);
                dictionary31.Add("UAC_ELUW", 1);
                dictionary31.Add("UAC_ELUX", 1);
                dictionary31.Add("UAC_ELUY", 1);
                dictionary31.Add("UAC_ELUZ", 1);
                dictionary31.Add("UAC_ELUNN", 1);
                dictionary31.Add("UAC_ELUCH", 1);
                dictionary31.Add("UAC_ELULL", 1);
                return dictionary31;
            // This case has the same layout as the uppercase one with ELL in place of ELU:
            // CAC_WLLM is 29, against 26 + 3 = 29 keys.
            case "KIN_LIN_2_Lowercase":
                Dictionary<string, int> dictionary32 = new Dictionary<string, int>();
                dictionary32.Add("CAC_WLLM", 29);
                dictionary32.Add("UAC_ELLA", 1);
                dictionary32.Add("UAC_ELLB", 1);
                dictionary32.Add("UAC_ELLC", 1);
                dictionary32.Add("UAC_ELLD", 1);
                dictionary32.Add("UAC_ELLE", 1);
                dictionary32.Add("UAC_ELLF", 1);
                dictionary32.Add("UAC_ELLG", 1);
                dictionary32.Add("UAC_ELLH", 1);
                dictionary32.Add("UAC_ELLI", 1);
                dictionary32.Add("UAC_ELLJ", 1);
                dictionary32.Add("UAC_ELLK", 1);
                dictionary32.Add("UAC_ELLL", 1);
                dictionary32.Add("UAC_ELLM", 1);
                dictionary32.Add("UAC_ELLN", 1);
                dictionary32.Add("UAC_ELLO", 1);
                dictionary32.Add("UAC_ELLP", 1);
                dictionary32.Add("UAC_ELLQ", 1);
                dictionary32.Add("UAC_ELLR", 1);
                dictionary32.Add("UAC_ELLS", 1);
                dictionary32.Add("UAC_ELLT", 1);
                dictionary32.Add("UAC_ELLU", 1);
                dictionary32.Add("UAC_ELLV", 1);
                dictionary32.Add("UAC_ELLW", 1);
                dictionary32.Add("UAC_ELLX", 1);
                dictionary32.Add("UAC_ELLY", 1);
                dictionary32.Add("UAC_ELLZ", 1);
                dictionary32.Add("UAC_ELLNN", 1);
                dictionary32.Add("UAC_ELLCH", 1);
                // UAC_ELLLL differs from UAC_ELLL above only by one more L. Dictionary compares
                // whole strings, so both are accepted as separate keys.
                dictionary32.Add("UAC_ELLLL", 1);
                return dictionary32;
            // CAC_WNTT is 21, because the UAC_WNT suffixes run from 0 to 20 inclusive, which gives
            // 21 keys at 1 each.
            case "KIN_MAT_1_Numbers":
                Dictionary<string, int> dictionary33 = new Dictionary<string, int>();
                dictionary33.Add("CAC_WNTT", 21);
                dictionary33.Add("UAC_WNT0", 1);
                dictionary33.Add("UAC_WNT1", 1);
                dictionary33.Add("UAC_WNT2", 1);
                dictionary33.Add("UAC_WNT3", 1);
                dictionary33.Add("UAC_WNT4", 1);
                dictionary33.Add("UAC_WNT5", 1);
                dictionary33.Add("UAC_WNT6", 1);
                dictionary33.Add("UAC_WNT7", 1);
                dictionary33.Add("UAC_WNT8", 1);
                dictionary33.Add("UAC_WNT9", 1);
                dictionary33.Add("UAC_WNT10", 1);
                dictionary33.Add("UAC_WNT11", 1);
                dictionary33.Add("UAC_WNT12", 1);
                dictionary33.Add("UAC_WNT13", 1);
                dictionary33.Add("UAC_WNT14", 1);
                dictionary33.Add("UAC_WNT15", 1);
                dictionary33.Add("UAC_WNT16", 1);
                dictionary33.Add("UAC_WNT17", 1);
                dictionary33.Add("UAC_WNT18", 1);
                dictionary33.Add("UAC_WNT19", 1);
                dictionary33.Add("UAC_WNT20", 1);
                return dictionary33;
            // CAC_DTGF is 20, matching UAC_DFG1 through UAC_DFG20. The suffixes start at 1, unlike
            // the 0-based WNT run above.
            case "KIN_MAT_2_Shapes":
                Dictionary<string, int> dictionary34 = new Dictionary<string, int>();
                dictionary34.Add("CAC_DTGF", 20);
                dictionary34.Add("UAC_DFG1", 1);
                dictionary34.Add("UAC_DFG2", 1);
                dictionary34.Add("UAC_DFG3", 1);
                dictionary34.Add("UAC_DFG4", 1);
                dictionary34.Add("UAC_DFG5", 1);
                dictionary34.Add("UAC_DFG6", 1);
                dictionary34.Add("UAC_DFG7", 1);
                dictionary34.Add("UAC_DFG8", 1);
                dictionary34.Add("UAC_DFG9", 1);
                dictionary34.Add("UAC_DFG10", 1);
                dictionary34.Add("UAC_DFG11", 1);
                dictionary34.Add("UAC_DFG12", 1);
                dictionary34.Add("UAC_DFG13", 1);
                dictionary34.Add("UAC_DFG14", 1);
                dictionary34.Add("UAC_DFG15", 1);
                dictionary34.Add("UAC_DFG16", 1);
                dictionary34.Add("UAC_DFG17", 1);
                dictionary34.Add("UAC_DFG18", 1);
                dictionary34.Add("UAC_DFG19", 1);
                dictionary34.Add("UAC_DFG20", 1);
                return dictionary34;
            // CAC_RLCU is 27, and the UAC_RLCU keys cover A to Z plus NN: 26 + 1 = 27 keys.
            case "KIN_LIN_Cursive_Letters_Uppercase":
                Dictionary<string, int> dictionary35 = new Dictionary<string, int>();
                dictionary35.Add("CAC_RLCU", 27);
                dictionary35.Add("UAC_RLCUA", 1);
                dictionary35.Add("UAC_RLCUB", 1);
                dictionary35.Add("UAC_RLCUC", 1);
                dictionary35.Add("UAC_RLCUD", 1);
                dictionary35.Add("UAC_RLCUE", 1);
                dictionary35.Add("UAC_RLCUF", 1);
                dictionary35.Add("UAC_RLCUG", 1);
                dictionary35.Add("UAC_RLCUH", 1);
                dictionary35.Add("UAC_RLCUI", 1);
                dictionary35.Add("UAC_RLCUJ", 1);
                dictionary35.Add("UAC_RLCUK", 1);
                dictionary35.Add("UAC_RLCUL", 1);
                dictionary35.Add("UAC_RLCUM", 1);
                dictionary35.Add("UAC_RLCUN", 1);
                dictionary35.Add("UAC_RLCUO", 1);
                dictionary35.Add("UAC_RLCUP", 1);
                dictionary35.Add("UAC_RLCUQ", 1);
                dictionary35.Add("UAC_RLCUR", 1);
                dictionary35.Add("UAC_RLCUS", 1);
                dictionary35.Add("UAC_RLCUT", 1);
                dictionary35.Add("UAC_RLCUU", 1);
                dictionary35.Add("UAC_RLCUV", 1);
                dictionary35.Add("UAC_RLCUW", 1);
                dictionary35.Add("UAC_RLCUX", 1);
                dictionary35.Add("UAC_RLCUY", 1);
                dictionary35.Add("UAC_RLCUZ", 1);
                dictionary35.Add("UAC_RLCUNN", 1);
                return dictionary35;
            // This is the lowercase twin of the case above: CAC_RLCL is 27, with UAC_RLCL keys for
            // A to Z plus NN.
            case "KIN_LIN_Cursive_Letters_Lowercase":
                Dictionary<string, int> dictionary36 = new Dictionary<string, int>();
                dictionary36.Add("CAC_RLCL", 27);
                dictionary36.Add("UAC_RLCLA", 1);
                dictionary36.Add("UAC_RLCLB", 1);
                dictionary36.Add("UAC_RLCLC", 1);
                dictionary36.Add("UAC_RLCLD", 1);
                dictionary36.Add("UAC_RLCLE", 1);
                dictionary36.Add("UAC_RLCLF", 1);
                dictionary36.Add("UAC_RLCLG", 1);
                dictionary36.Add("UAC_RLCLH", 1);
                dictionary36.Add("UAC_RLCLI", 1);
                dictionary36.Add("UAC_RLCLJ", 1);
                dictionary36.Add("UAC_RLCLK", 1);
                dictionary36.Add("UAC_RLCLL", 1);
                dictionary36.Add("UAC_RLCLM", 1);
                dictionary36.Add("UAC_RLCLN", 1);
                dictionary36.Add("UAC_RLCLO", 1);
                dictionary36.Add("UAC_RLCLP", 1);
                dictionary36.Add("UAC_RLCLQ", 1);
                dictionary36.Add("UAC_RLCLR", 1);
                dictionary36.Add("UAC_RLCLS", 1);
                dictionary36.Add("UAC_RLCLT", 1);
                dictionary36.Add("UAC_RLCLU", 1);
                dictionary36.Add("UAC_RLCLV", 1);
                dictionary36.Add("UAC_RLCLW", 1);
                dictionary36.Add("UAC_RLCLX", 1);
                dictionary36.Add("UAC_RLCLY", 1);
                dictionary36.Add("UAC_RLCLZ", 1);
                dictionary36.Add("UAC_RLCLNN", 1);
                return dictionary36;
            // This is the only case with more than one CAC_ key. Their values 2 + 3 + 3 sum to 8,
            // the same as the number of UAC_IAC keys, which are 1 each.
            case "VIS_NAT_1_Draw":
                Dictionary<string, int> dictionary44 = new Dictionary<string, int>();
                dictionary44.Add("CAC_CCIO", 2);
                dictionary44.Add("CAC_ITCP", 3);
                dictionary44.Add("CAC_ITCS", 3);
                dictionary44.Add("UAC_IAC_YELLOW", 1);
                dictionary44.Add("UAC_IAC_BLUE", 1);
                dictionary44.Add("UAC_IAC_RED", 1);
                dictionary44.Add("UAC_IAC_ORANGE", 1);
                dictionary44.Add("UAC_IAC_GREEN", 1);
                dictionary44.Add("UAC_IAC_PURPLE", 1);
                dictionary44.Add("UAC_IAC_BROWN", 1);
                dictionary44.Add("UAC_IAC_BLACK", 1);
                return dictionary44;
            // Both prefixes share the suffix PMCP, and both values are 1. The prefixes keep the
            // keys distinct.
            case "VIS_KIN_1_Master_Pieces":
                Dictionary<string, int> dictionary54 = new Dictionary<string, int>();
                dictionary54.Add("CAC_PMCP", 1);
                dictionary54.Add("UAC_PMCP", 1);
                return dictionary54;
            // CAC_RCVPR is 1, and the single UAC_RCVPR key carries 16.
            case "VIS_KIN_Identify_Patterns_1":
                Dictionary<string, int> dictionary58 = new Dictionary<string, int>();
                dictionary58.Add("CAC_RCVPR", 1);
                dictionary58.Add("UAC_RCVPR", 16);
                return dictionary58;
            // CAC_CAIGC is 4, matching the four UAC_ keys, whose values 1 + 2 + 1 + 2 sum to 6.
            case "INTRA_LIN_1_Emotions":
                Dictionary<string, int> dictionary62 = new Dictionary<string, int>();
                dictionary62.Add("CAC_CAIGC", 4);
                dictionary62.Add("UAC_RENP", 1);
                dictionary62.Add("UAC_TCLT", 2);
                dictionary62.Add("UAC_PPCA", 1);
                dictionary62.Add("UAC_RTBS", 2);
                return dictionary62;
            // CAC_CMEG is 6, matching the six UAC_CMEG keys at 1 each. UAC_CMEGT and UAC_CMEGTE
            // are separate strings.
            case "INTRA_VIS_1_Creation_Emotions":
                Dictionary<string, int> dictionary66 = new Dictionary<string, int>();
                dictionary66.Add("CAC_CMEG", 6);
                dictionary66.Add("UAC_CMEGF", 1);
                dictionary66.Add("UAC_CMEGT", 1);
                dictionary66.Add("UAC_CMEGTE", 1);
                dictionary66.Add("UAC_CMEGS", 1);
                dictionary66.Add("UAC_CMEGI", 1);
                dictionary66.Add("UAC_CMEGA", 1);
                return dictionary66;
            // CAC_CENP is 2, matching the two UAC_ keys, whose values 4 + 2 sum to 6.
            case "INTRA_VIS_Emotion_Machine_1":
                Dictionary<string, int> dictionary67 = new Dictionary<string, int>();
                dictionary67.Add("CAC_CENP", 2);
                dictionary67.Add("UAC_CENS", 4);
                dictionary67.Add("UAC_CEPS", 2);
                return dictionary67;
            // CAC_CIIRD is 7, matching the seven UAC_ keys at 1 each.
            case "INTER_LIN_1_Magic_Words":
                Dictionary<string, int> dictionary68 = new Dictionary<string, int>();
                dictionary68.Add("CAC_CIIRD", 7);
                dictionary68.Add("UAC_RCCE", 1);
                dictionary68.Add("UAC_RSAO", 1);
                dictionary68.Add("UAC_RFPF", 1);
                dictionary68.Add("UAC_ABDC", 1);
                dictionary68.Add("UAC_ABNC", 1);
                dictionary68.Add("UAC_CCCO", 1);
                dictionary68.Add("UAC_CNCD", 1);
                return dictionary68;
            // CAC_RPIE is 2, matching two UAC_ keys with large values, 29 and 28, which sum to 57.
            case "INTER_LIN_1_Inclusion_Values":
                Dictionary<string, int> dictionary69 = new Dictionary<string, int>();
                dictionary69.Add("CAC_RPIE", 2);
                dictionary69.Add("UAC_RPES", 29);
                dictionary69.Add("UAC_RPIS", 28);
                return dictionary69;
            // CAC_IPPNRL is 2, matching the two UAC_ keys, whose values 11 + 13 sum to 24.
            case "INTER_KIN_Lead_Flock_1":
                Dictionary<string, int> dictionary70 = new Dictionary<string, int>();
                dictionary70.Add("CAC_IPPNRL", 2);
                dictionary70.Add("UAC_IPPRL", 11);
                dictionary70.Add("UAC_IPNRL", 13);
                return dictionary70;
            // The PK_ and K_ cases below all share one shape: one CAC_ key of 1 and one UAC_ key
            // with the same suffix. Here the UAC_ key carries 11.
            case "PK_LIN_First_Day_School":
                Dictionary<string, int> dictionary76 = new Dictionary<string, int>();
                dictionary76.Add("CAC_PKLFDS", 1);
                dictionary76.Add("UAC_PKLFDS", 11);
                return dictionary76;
            // CAC_PKMNC is 1 and UAC_PKMNC carries 11, the same numbers as the case above under a
            // different suffix.
            case "PK_MAT_Numbers_Cookies":
                Dictionary<string, int> dictionary77 = new Dictionary<string, int>();
                dictionary77.Add("CAC_PKMNC", 1);
                dictionary77.Add("UAC_PKMNC", 11);
                return dictionary77;
            // CAC_PKKFO is 1 and UAC_PKKFO carries 20.
            case "PK_KIN_First_Olympics":
                Dictionary<string, int> dictionary78 = new Dictionary<string, int>();
                dictionary78.Add("CAC_PKKFO", 1);
                dictionary78.Add("UAC_PKKFO", 20);
                return dictionary78;
            // CAC_KMFI is 1 and UAC_KMFI carries 18.
            case "K_MUS_First_Instrument":
                Dictionary<string, int> dictionary82 = new Dictionary<string, int>();
                dictionary82.Add("CAC_KMFI", 1);
                dictionary82.Add("UAC_KMFI", 18);
                return dictionary82;
            // CAC_KNED is 1 and UAC_KNED carries 16.
            case "K_NAT_Extinction_Dinosaurs":
                Dictionary<string, int> dictionary83 = new Dictionary<string, int>();
                dictionary83.Add("CAC_KNED", 1);
                dictionary83.Add("UAC_KNED", 16);
                return dictionary83;
            // CAC_KVTG is 1 and UAC_KVTG carries 17.
            case "K_VIS_Trembling_Girl":
                Dictionary<string, int> dictionary84 = new Dictionary<string, int>();
                dictionary84.Add("CAC_KVTG", 1);
                dictionary84.Add("UAC_KVTG", 17);
                return dictionary84;
            // CAC_KIMPS is 1 and UAC_KIMPS carries 18.
            case "K_INTER_My_Pink_Skateboard":
                Dictionary<string, int> dictionary85 = new Dictionary<string, int>();
                dictionary85.Add("CAC_KIMPS", 1);
                dictionary85.Add("UAC_KIMPS", 18);
                return dictionary85;
            // CAC_KIADBM is 1 and UAC_KIADBM carries 20.
            case "K_INTRA_A_Day_Of_Bad_Mood":
                Dictionary<string, int> dictionary88 = new Dictionary<string, int>();
                dictionary88.Add("CAC_KIADBM", 1);
                dictionary88.Add("UAC_KIADBM", 20);
                return dictionary88;
            // CAC_PTA is 6, matching UAC_PT1 through UAC_PT6. Their values 1 + 1 + 4 + 4 + 2 + 2
            // sum to 14.
            case "KIN_VIS_Pattern_Trace_1":
                Dictionary<string, int> dictionary89 = new Dictionary<string, int>();
                dictionary89.Add("CAC_PTA", 6);
                dictionary89.Add("UAC_PT1", 1);
                dictionary89.Add("UAC_PT2", 1);
                dictionary89.Add("UAC_PT3", 4);
                dictionary89.Add("UAC_PT4", 4);
                dictionary89.Add("UAC_PT5", 2);
                dictionary89.Add("UAC_PT6", 2);
                return dictionary89;
            // The first Count_Syllables_Filling level: CAC_CSF1 is 1 and UAC_CSF1 carries 9. Later
            // levels raise the UAC_ value to 12, 20 and 24.
            case "LIN_MAT_Count_Syllables_Filling_1":
                Dictionary<string, int> dictionary90 = new Dictionary<string, int>();
                dictionary90.Add("CAC_CSF1", 1);
                dictionary90.Add("UAC_CSF1", 9);
                return dictionary90;
            // CAC_SOSC1 is 1 and UAC_SOSC1 carries 5. Coloring_Syllables levels 2, 3 and 4 raise
            // this to 14, 14 and 17.
            case "LIN_VIS_Coloring_Syllables_1":
                Dictionary<string, int> dictionary93 = new Dictionary<string, int>();
                dictionary93.Add("CAC_SOSC1", 1);
                dictionary93.Add("UAC_SOSC1", 5);
                return dictionary93;
            // CAC_RSDIM1 is 1 and UAC_RSDIM1 carries 8. Count_Syllables levels 2 and 3 use 11 and
            // 13.
            case "LIN_MAT_Count_Syllables_1":
                Dictionary<string, int> dictionary96 = new Dictionary<string, int>();
                dictionary96.Add("CAC_RSDIM1", 1);
                dictionary96.Add("UAC_RSDIM1", 8);
                return dictionary96;
            // CAC_RSDIM2 is 1 and UAC_RSDIM2 carries 11.
            case "LIN_MAT_Count_Syllables_2":
                Dictionary<string, int> dictionary98 = new Dictionary<string, int>();
                dictionary98.Add("CAC_RSDIM2", 1);
                dictionary98.Add("UAC_RSDIM2", 11);
                return dictionary98;
            // CAC_RSIPC1 is 1 and UAC_RSIPC1 carries 8. Level 2 of Initial_Syllable raises the
            // value to 12.
            case "LIN_VIS_Initial_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Initial_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Initial_Syllable_1.Add("CAC_RSIPC1", 1);
                dictionaryLIN_VIS_Initial_Syllable_1.Add("UAC_RSIPC1", 8);
                return dictionaryLIN_VIS_Initial_Syllable_1;
            // CAC_RSFP1 is 1 and UAC_RSFP1 carries 8.
            case "LIN_VIS_Final_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Final_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Final_Syllable_1.Add("CAC_RSFP1", 1);
                dictionaryLIN_VIS_Final_Syllable_1.Add("UAC_RSFP1", 8);
                return dictionaryLIN_VIS_Final_Syllable_1;
            // CAC_RSMP1 is 1 and UAC_RSMP1 carries 6. These are distinct from the suffix-free RSMP
            // keys used by Syllable_Medial_Relation_1.
            case "LIN_VIS_Medial_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Medial_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Medial_Syllable_1.Add("CAC_RSMP1", 1);
                dictionaryLIN_VIS_Medial_Syllable_1.Add("UAC_RSMP1", 6);
                return dictionaryLIN_VIS_Medial_Syllable_1;
            // CAC_ASFNP1 is 1 and UAC_ASFNP1 carries 6. Level 2 raises the value to 10.
            case "LIN_VIS_Manipulation_Sylabic_1":
                Dictionary<string, int> dictionaryLIN_VIS_Manipulation_Sylabic_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Manipulation_Sylabic_1.Add("CAC_ASFNP1", 1);
                dictionaryLIN_VIS_Manipulation_Sylabic_1.Add("UAC_ASFNP1", 6);
                return dictionaryLIN_VIS_Manipulation_Sylabic_1;
            // CAC_RVIP1 is 1 and UAC_RVIP1 carries 5. Level 2 keeps the same value of 5 with RVIP2
            // keys.
            case "LIN_KIN_Vocal_Initial_1":
                Dictionary<string, int> dictionaryLIN_KIN_Vocal_Initial_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Vocal_Initial_1.Add("CAC_RVIP1", 1);
                dictionaryLIN_KIN_Vocal_Initial_1.Add("UAC_RVIP1", 5);
                return dictionaryLIN_KIN_Vocal_Initial_1;
            // CAC_RIVP1 is 1 and UAC_RIVP1 carries 15, the same value as level 2.
            case "LIN_VIS_Vowel_Initial_Relation_1":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Initial_Relation_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Initial_Relation_1.Add("CAC_RIVP1", 1);
                dictionaryLIN_VIS_Vowel_Initial_Relation_1.Add("UAC_RIVP1", 15);
                return dictionaryLIN_VIS_Vowel_Initial_Relation_1;
            // CAC_RVFP1 is 1 and UAC_RVFP1 carries 11.
            case "LIN_VIS_Vowel_Final_Relation_1":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Final_Relation_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Final_Relation_1.Add("CAC_RVFP1", 1);
                dictionaryLIN_VIS_Vowel_Final_Relation_1.Add("UAC_RVFP1", 11);
                return dictionaryLIN_VIS_Vowel_Final_Relation_1;
            // CAC_RSVSV1 is 1 and UAC_RSVSV1 carries 8.
            case "LIN_VIS_Vowel_Sequence_1":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Sequence_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Sequence_1.Add("CAC_RSVSV1", 1);
                dictionaryLIN_VIS_Vowel_Sequence_1.Add("UAC_RSVSV1", 8);
                return dictionaryLIN_VIS_Vowel_Sequence_1;
            // CAC_RVFP is 1 and UAC_RVFP carries 9. These suffix-free keys are different strings
            // from the RVFP1 keys of Vowel_Final_Relation_1.
            case "LIN_VIS_Vowel_Sequence_Cards_1":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Sequence_Cards_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Sequence_Cards_1.Add("CAC_RVFP", 1);
                dictionaryLIN_VIS_Vowel_Sequence_Cards_1.Add("UAC_RVFP", 9);
                return dictionaryLIN_VIS_Vowel_Sequence_Cards_1;
            // CAC_RSIC1 is 1, and the UAC_ key, spelled with a different suffix, RSICP, carries 4.
            case "LIN_VIS_Coloring_Consonantal_1":
                Dictionary<string, int> dictionaryLIN_VIS_Coloring_Consonantal_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Coloring_Consonantal_1.Add("CAC_RSIC1", 1);
                dictionaryLIN_VIS_Coloring_Consonantal_1.Add("UAC_RSICP", 4);
                return dictionaryLIN_VIS_Coloring_Consonantal_1;
            // Level 2 of Count_Syllables_Filling: CAC_CSF2 is 1 and UAC_CSF2 carries 12.
            case "LIN_MAT_Count_Syllables_Filling_2":
                Dictionary<string, int> dictionaryLIN_MAT_Count_Syllables_Filling_2 = new Dictionary<string, int>();
                dictionaryLIN_MAT_Count_Syllables_Filling_2.Add("CAC_CSF2", 1);
                dictionaryLIN_MAT_Count_Syllables_Filling_2.Add("UAC_CSF2", 12);
                return dictionaryLIN_MAT_Count_Syllables_Filling_2;
            // CAC_ICSPS is 1 and UAC_ICSPS carries 7.
            case "LIN_MAT_Syllable_Kitchen_1":
                Dictionary<string, int> dictionaryLIN_MAT_Syllable_Kitchen_1 = new Dictionary<string, int>();
                dictionaryLIN_MAT_Syllable_Kitchen_1.Add("CAC_ICSPS", 1);
                dictionaryLIN_MAT_Syllable_Kitchen_1.Add("UAC_ICSPS", 7);
                return dictionaryLIN_MAT_Syllable_Kitchen_1;
            // Level 3 of Count_Syllables: CAC_RSDIM3 is 1 and UAC_RSDIM3 carries 13.
            case "LIN_MAT_Count_Syllables_3":
                Dictionary<string, int> dictionaryLIN_MAT_Count_Syllables_3 = new Dictionary<string, int>();
                dictionaryLIN_MAT_Count_Syllables_3.Add("CAC_RSDIM3", 1);
                dictionaryLIN_MAT_Count_Syllables_3.Add("UAC_RSDIM3", 13);
                return dictionaryLIN_MAT_Count_Syllables_3;
            // Level 2 of Coloring_Syllables: CAC_SOSC2 is 1 and UAC_SOSC2 carries 14.
            case "LIN_VIS_Coloring_Syllables_2":
                Dictionary<string, int> dictionaryLIN_VIS_Coloring_Syllables_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Coloring_Syllables_2.Add("CAC_SOSC2", 1);
                dictionaryLIN_VIS_Coloring_Syllables_2.Add("UAC_SOSC2", 14);
                return dictionaryLIN_VIS_Coloring_Syllables_2;
            // Level 2 of Initial_Syllable: CAC_RSIPC2 is 1 and UAC_RSIPC2 carries 12.
            case "LIN_VIS_Initial_Syllable_2":
                Dictionary<string, int> dictionaryLIN_VIS_Initial_Syllable_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Initial_Syllable_2.Add("CAC_RSIPC2", 1);
                dictionaryLIN_VIS_Initial_Syllable_2.Add("UAC_RSIPC2", 12);
                return dictionaryLIN_VIS_Initial_Syllable_2;
            // CAC_RCSFP1 is 1, and the single UAC_ key uses a different suffix, RSFJTS, and
            // carries 10. Level 2 uses RCSFP2 under both prefixes.
            case "LIN_VIS_Capture_Final_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Capture_Final_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Capture_Final_Syllable_1.Add("CAC_RCSFP1", 1);
                dictionaryLIN_VIS_Capture_Final_Syllable_1.Add("UAC_RSFJTS", 10);
                return dictionaryLIN_VIS_Capture_Final_Syllable_1;
            // Level 2 of Medial_Syllable: CAC_RSMP2 is 1 and UAC_RSMP2 carries 9, up from 6 at
            // level 1.
            case "LIN_VIS_Medial_Syllable_2":
                Dictionary<string, int> dictionaryLIN_VIS_Medial_Syllable_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Medial_Syllable_2.Add("CAC_RSMP2", 1);
                dictionaryLIN_VIS_Medial_Syllable_2.Add("UAC_RSMP2", 9);
                return dictionaryLIN_VIS_Medial_Syllable_2;
            // CAC_RSMSP1 is 1 and UAC_RSMSP1 carries 8. Levels 2 and 3 carry 8 and 9.
            case "LIN_VIS_Objects_Syllables_1":
                Dictionary<string, int> dictionaryLIN_VIS_Objects_Syllables_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Objects_Syllables_1.Add("CAC_RSMSP1", 1);
                dictionaryLIN_VIS_Objects_Syllables_1.Add("UAC_RSMSP1", 8);
                return dictionaryLIN_VIS_Objects_Syllables_1;
            // Level 2 of Objects_Syllables: CAC_RSMSP2 is 1 and UAC_RSMSP2 carries 8, the same as
            // level 1.
            case "LIN_VIS_Objects_Syllables_2":
                Dictionary<string, int> dictionaryLIN_VIS_Objects_Syllables_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Objects_Syllables_2.Add("CAC_RSMSP2", 1);
                dictionaryLIN_VIS_Objects_Syllables_2.Add("UAC_RSMSP2", 8);
                return dictionaryLIN_VIS_Objects_Syllables_2;
            // Level 2 of Vocal_Initial: CAC_RVIP2 is 1 and UAC_RVIP2 carries 5.
            case "LIN_KIN_Vocal_Initial_2":
                Dictionary<string, int> dictionaryLIN_KIN_Vocal_Initial_2 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Vocal_Initial_2.Add("CAC_RVIP2", 1);
                dictionaryLIN_KIN_Vocal_Initial_2.Add("UAC_RVIP2", 5);
                return dictionaryLIN_KIN_Vocal_Initial_2;
            // Level 2 of Vowel_Initial_Relation: CAC_RIVP2 is 1 and UAC_RIVP2 carries 15.
            case "LIN_VIS_Vowel_Initial_Relation_2":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Initial_Relation_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Initial_Relation_2.Add("CAC_RIVP2", 1);
                dictionaryLIN_VIS_Vowel_Initial_Relation_2.Add("UAC_RIVP2", 15);
                return dictionaryLIN_VIS_Vowel_Initial_Relation_2;
            // CAC_RSVF is 1, and the UAC_ key, with the longer suffix RSVFV, carries 11.
            case "LIN_VIS_Coloring_Final_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Coloring_Final_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Coloring_Final_Syllable_1.Add("CAC_RSVF", 1);
                dictionaryLIN_VIS_Coloring_Final_Syllable_1.Add("UAC_RSVFV", 11);
                return dictionaryLIN_VIS_Coloring_Final_Syllable_1;
            // CAC_RSVP1 is 1 and UAC_RSVP1 carries 9. Vowel_Sequence_Cards_3 continues with RSVP2
            // and 20.
            case "LIN_VIS_Vowel_Sequence_Cards_2":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Sequence_Cards_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Sequence_Cards_2.Add("CAC_RSVP1", 1);
                dictionaryLIN_VIS_Vowel_Sequence_Cards_2.Add("UAC_RSVP1", 9);
                return dictionaryLIN_VIS_Vowel_Sequence_Cards_2;
            // CAC_RCIP1 is 6, matching the six UAC_RCIP keys, which are 4 each, so their values
            // sum to 24.
            case "LIN_VIS_Grid_Initial_Consonantal_1":
                Dictionary<string, int> dictionaryLIN_VIS_Grid_Initial_Consonantal_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("CAC_RCIP1", 6);
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("UAC_RCIPF", 4);
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("UAC_RCIPC", 4);
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("UAC_RCIPG", 4);
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("UAC_RCIPB", 4);
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("UAC_RCIPR", 4);
                dictionaryLIN_VIS_Grid_Initial_Consonantal_1.Add("UAC_RCIPV", 4);
                return dictionaryLIN_VIS_Grid_Initial_Consonantal_1;
            // CAC_RCFP1 is 3, matching three UAC_RCFP keys at 6 each, so their values sum to 18.
            case "LIN_VIS_Grid_Final_Consonantal_1":
                Dictionary<string, int> dictionaryLIN_VIS_Grid_Final_Consonantal_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Grid_Final_Consonantal_1.Add("CAC_RCFP1", 3);
                dictionaryLIN_VIS_Grid_Final_Consonantal_1.Add("UAC_RCFPN", 6);
                dictionaryLIN_VIS_Grid_Final_Consonantal_1.Add("UAC_RCFPL", 6);
                dictionaryLIN_VIS_Grid_Final_Consonantal_1.Add("UAC_RCFPS", 6);
                return dictionaryLIN_VIS_Grid_Final_Consonantal_1;
            // CAC_RCMP1 is 2, matching two UAC_RCMP keys at 6 each, so their values sum to 12.
            case "LIN_VIS_Grid_Medial_Consonantal_1":
                Dictionary<string, int> dictionaryLIN_VIS_Grid_Medial_Consonantal_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Grid_Medial_Consonantal_1.Add("CAC_RCMP1", 2);
                dictionaryLIN_VIS_Grid_Medial_Consonantal_1.Add("UAC_RCMPP", 6);
                dictionaryLIN_VIS_Grid_Medial_Consonantal_1.Add("UAC_RCMPM", 6);
                return dictionaryLIN_VIS_Grid_Medial_Consonantal_1;
            // CAC_IFSC1 is 1 and UAC_IFSC1 carries 8. Level 2 raises the value to 13.
            case "LIN_VIS_Phonemic_Integration_1":
                Dictionary<string, int> dictionaryLIN_VIS_Phonemic_Integration_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Phonemic_Integration_1.Add("CAC_IFSC1", 1);
                dictionaryLIN_VIS_Phonemic_Integration_1.Add("UAC_IFSC1", 8);
                return dictionaryLIN_VIS_Phonemic_Integration_1;
            // Level 3 of Coloring_Syllables: CAC_SOSC3 is 1 and UAC_SOSC3 carries 14, the same as
            // level 2.
            case "LIN_VIS_Coloring_Syllables_3":
                Dictionary<string, int> dictionaryLIN_VIS_Coloring_Syllables_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Coloring_Syllables_3.Add("CAC_SOSC3", 1);
                dictionaryLIN_VIS_Coloring_Syllables_3.Add("UAC_SOSC3", 14);
                return dictionaryLIN_VIS_Coloring_Syllables_3;
            // CAC_RSIP is 1, and UAC_RSIPV carries 13. The suffixes differ by the trailing V.
            case "LIN_VIS_Memorice_Initial_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Memorice_Initial_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Memorice_Initial_Syllable_1.Add("CAC_RSIP", 1);
                dictionaryLIN_VIS_Memorice_Initial_Syllable_1.Add("UAC_RSIPV", 13);
                return dictionaryLIN_VIS_Memorice_Initial_Syllable_1;
            // CAC_FNPSI1 is 1 and UAC_FNPSI1 carries 9.
            case "LIN_VIS_Form_New_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Form_New_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Form_New_Words_1.Add("CAC_FNPSI1", 1);
                dictionaryLIN_VIS_Form_New_Words_1.Add("UAC_FNPSI1", 9);
                return dictionaryLIN_VIS_Form_New_Words_1;
            // CAC_RPTMS1 is 1 and UAC_RPTMS1 carries 9.
            case "LIN_VIS_Same_Final_Syllable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Same_Final_Syllable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Same_Final_Syllable_1.Add("CAC_RPTMS1", 1);
                dictionaryLIN_VIS_Same_Final_Syllable_1.Add("UAC_RPTMS1", 9);
                return dictionaryLIN_VIS_Same_Final_Syllable_1;
            // CAC_RSMP and UAC_RSMP have no level digit, which keeps them separate from the RSMP1
            // and RSMP2 keys of Medial_Syllable. CAC_ is 1 and UAC_ carries 9.
            case "LIN_VIS_Syllable_Medial_Relation_1":
                Dictionary<string, int> dictionaryLIN_VIS_Syllable_Medial_Relation_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Syllable_Medial_Relation_1.Add("CAC_RSMP", 1);
                dictionaryLIN_VIS_Syllable_Medial_Relation_1.Add("UAC_RSMP", 9);
                return dictionaryLIN_VIS_Syllable_Medial_Relation_1;
            // Level 3 of Objects_Syllables: CAC_RSMSP3 is 1 and UAC_RSMSP3 carries 9.
            case "LIN_VIS_Objects_Syllables_3":
                Dictionary<string, int> dictionaryLIN_VIS_Objects_Syllables_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Objects_Syllables_3.Add("CAC_RSMSP3", 1);
                dictionaryLIN_VIS_Objects_Syllables_3.Add("UAC_RSMSP3", 9);
                return dictionaryLIN_VIS_Objects_Syllables_3;
            // Level 2 of Manipulation_Sylabic: CAC_ASFNP2 is 1 and UAC_ASFNP2 carries 10.
            case "LIN_VIS_Manipulation_Sylabic_2":
                Dictionary<string, int> dictionaryLIN_VIS_Manipulation_Sylabic_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Manipulation_Sylabic_2.Add("CAC_ASFNP2", 1);
                dictionaryLIN_VIS_Manipulation_Sylabic_2.Add("UAC_ASFNP2", 10);
                return dictionaryLIN_VIS_Manipulation_Sylabic_2;
            // Level 2 of Capture_Final_Syllable: CAC_RCSFP2 is 1 and UAC_RCSFP2 carries 14.
            case "LIN_VIS_Capture_Final_Syllable_2":
                Dictionary<string, int> dictionaryLIN_VIS_Capture_Final_Syllable_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Capture_Final_Syllable_2.Add("CAC_RCSFP2", 1);
                dictionaryLIN_VIS_Capture_Final_Syllable_2.Add("UAC_RCSFP2", 14);
                return dictionaryLIN_VIS_Capture_Final_Syllable_2;
            // CAC_CPISV1 is 1 and UAC_CPISV1 carries 12.
            case "LIN_VIS_Vocal_Medial_Final_Filling_1":
                Dictionary<string, int> dictionaryLIN_VIS_Vocal_Medial_Final_Filling_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vocal_Medial_Final_Filling_1.Add("CAC_CPISV1", 1);
                dictionaryLIN_VIS_Vocal_Medial_Final_Filling_1.Add("UAC_CPISV1", 12);
                return dictionaryLIN_VIS_Vocal_Medial_Final_Filling_1;
            // Level 3 of Vowel_Sequence_Cards: CAC_RSVP2 is 1 and UAC_RSVP2 carries 20.
            case "LIN_VIS_Vowel_Sequence_Cards_3":
                Dictionary<string, int> dictionaryLIN_VIS_Vowel_Sequence_Cards_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vowel_Sequence_Cards_3.Add("CAC_RSVP2", 1);
                dictionaryLIN_VIS_Vowel_Sequence_Cards_3.Add("UAC_RSVP2", 20);
                return dictionaryLIN_VIS_Vowel_Sequence_Cards_3;
            // CAC_ICSSP1 is 1 and UAC_ICSSP1 carries 12.
            case "LIN_VIS_Sound_Consonantal_Cards_1":
                Dictionary<string, int> dictionaryLIN_VIS_Sound_Consonantal_Cards_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Sound_Consonantal_Cards_1.Add("CAC_ICSSP1", 1);
                dictionaryLIN_VIS_Sound_Consonantal_Cards_1.Add("UAC_ICSSP1", 12);
                return dictionaryLIN_VIS_Sound_Consonantal_Cards_1;
            // CAC_RSICM is 1 and UAC_RSICM carries 11.
            case "LIN_VIS_Consonant_Sequence_Cards_1":
                Dictionary<string, int> dictionaryLIN_VIS_Consonant_Sequence_Cards_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Consonant_Sequence_Cards_1.Add("CAC_RSICM", 1);
                dictionaryLIN_VIS_Consonant_Sequence_Cards_1.Add("UAC_RSICM", 11);
                return dictionaryLIN_VIS_Consonant_Sequence_Cards_1;
            // CAC_LISICP1 is 1 and UAC_LISICP1 carries 12.
            case "LIN_VIS_Initial_Consonant_Timer_1":
                Dictionary<string, int> dictionaryLIN_VIS_Initial_Consonant_Timer_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Initial_Consonant_Timer_1.Add("CAC_LISICP1", 1);
                dictionaryLIN_VIS_Initial_Consonant_Timer_1.Add("UAC_LISICP1", 12);
                return dictionaryLIN_VIS_Initial_Consonant_Timer_1;
            // CAC_LISFCR is 1 and UAC_LISFCR carries 8.
            case "LIN_VIS_Final_Consonant_Sound_1":
                Dictionary<string, int> dictionaryLIN_VIS_Final_Consonant_Sound_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Final_Consonant_Sound_1.Add("CAC_LISFCR", 1);
                dictionaryLIN_VIS_Final_Consonant_Sound_1.Add("UAC_LISFCR", 8);
                return dictionaryLIN_VIS_Final_Consonant_Sound_1;
            // CAC_RCMP and UAC_RCMP have no digit and are distinct from CAC_RCMP1 in
            // Grid_Medial_Consonantal_1. CAC_ is 1 and UAC_ carries 12.
            case "LIN_VIS_Consonant_Sequence_Cards_2":
                Dictionary<string, int> dictionaryLIN_VIS_Consonant_Sequence_Cards_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Consonant_Sequence_Cards_2.Add("CAC_RCMP", 1);
                dictionaryLIN_VIS_Consonant_Sequence_Cards_2.Add("UAC_RCMP", 12);
                return dictionaryLIN_VIS_Consonant_Sequence_Cards_2;
            // CAC_ASNP is 1 and UAC_ASNP carries 11.
            case "LIN_VIS_Phonemic_Synthesis_1":
                Dictionary<string, int> dictionaryLIN_VIS_Phonemic_Synthesis_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Phonemic_Synthesis_1.Add("CAC_ASNP", 1);
                dictionaryLIN_VIS_Phonemic_Synthesis_1.Add("UAC_ASNP", 11);
                return dictionaryLIN_VIS_Phonemic_Synthesis_1;
            // CAC_ISIPNS1 is 1 and UAC_ISIPNS1 carries 12.
            case "LIN_VIS_Manipulation_Integration_Syllabic_1":
                Dictionary<string, int> dictionaryLIN_VIS_Manipulation_Integration_Syllabic_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Manipulation_Integration_Syllabic_1.Add("CAC_ISIPNS1", 1);
                dictionaryLIN_VIS_Manipulation_Integration_Syllabic_1.Add("UAC_ISIPNS1", 12);
                return dictionaryLIN_VIS_Manipulation_Integration_Syllabic_1;
            // CAC_PAPNS1 is 1 and UAC_PAPNS1 carries 12.
            case "LIN_VIS_Phonemic_Analysis_1":
                Dictionary<string, int> dictionaryLIN_VIS_Phonemic_Analysis_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Phonemic_Analysis_1.Add("CAC_PAPNS1", 1);
                dictionaryLIN_VIS_Phonemic_Analysis_1.Add("UAC_PAPNS1", 12);
                return dictionaryLIN_VIS_Phonemic_Analysis_1;
            // CAC_ACFNP is 1 and UAC_ACFNP carries 12.
            case "LIN_VIS_Phonemic_Synthesis_Cards_1":
                Dictionary<string, int> dictionaryLIN_VIS_Phonemic_Synthesis_Cards_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Phonemic_Synthesis_Cards_1.Add("CAC_ACFNP", 1);
                dictionaryLIN_VIS_Phonemic_Synthesis_Cards_1.Add("UAC_ACFNP", 12);
                return dictionaryLIN_VIS_Phonemic_Synthesis_Cards_1;
            // Level 2 of Phonemic_Integration: CAC_IFSC2 is 1 and UAC_IFSC2 carries 13, up from 8.
            case "LIN_VIS_Phonemic_Integration_2":
                Dictionary<string, int> dictionaryLIN_VIS_Phonemic_Integration_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Phonemic_Integration_2.Add("CAC_IFSC2", 1);
                dictionaryLIN_VIS_Phonemic_Integration_2.Add("UAC_IFSC2", 13);
                return dictionaryLIN_VIS_Phonemic_Integration_2;
            // CAC_FPNP is 1 and UAC_FPNP carries 8.
            case "LIN_VIS_Integration_Syllables_Space_1":
                Dictionary<string, int> dictionaryLIN_VIS_Integration_Syllables_Space_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Integration_Syllables_Space_1.Add("CAC_FPNP", 1);
                dictionaryLIN_VIS_Integration_Syllables_Space_1.Add("UAC_FPNP", 8);
                return dictionaryLIN_VIS_Integration_Syllables_Space_1;
            // CAC_CPPS is 1, while the UAC_ key is spelled CCPPS, with an extra C, and carries 9.
            case "LIN_VIS_Build_Words_Syllables_1":
                Dictionary<string, int> dictionaryLIN_VIS_Build_Words_Syllables_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Build_Words_Syllables_1.Add("CAC_CPPS", 1);
                dictionaryLIN_VIS_Build_Words_Syllables_1.Add("UAC_CCPPS", 9);
                return dictionaryLIN_VIS_Build_Words_Syllables_1;
            // CAC_IICF1 is 1 and UAC_IICF1 carries 9. The FSC_MX variant below uses IICF2 with the
            // same 9.
            case "LIN_VIS_Information_Integration_Cards_1":
                Dictionary<string, int> dictionaryLIN_VIS_Information_Integration_Cards_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Information_Integration_Cards_1.Add("CAC_IICF1", 1);
                dictionaryLIN_VIS_Information_Integration_Cards_1.Add("UAC_IICF1", 9);
                return dictionaryLIN_VIS_Information_Integration_Cards_1;
            // CAC_RCVPRV is 1 and UAC_RCVPRV carries 10. These are distinct from the RCVPR keys of
            // Identify_Patterns_1 because of the trailing V.
            case "VIS_KIN_Identify_Volumes_1":
                Dictionary<string, int> dictionaryVIS_KIN_Identify_Volumes_1 = new Dictionary<string, int>();
                dictionaryVIS_KIN_Identify_Volumes_1.Add("CAC_RCVPRV", 1);
                dictionaryVIS_KIN_Identify_Volumes_1.Add("UAC_RCVPRV", 10);
                return dictionaryVIS_KIN_Identify_Volumes_1;
            // CAC_CE3DO is 1 and UAC_CE3DO carries 6.
            case "VIS_NAT_3D_Coloring_1":
                Dictionary<string, int> dictionaryVIS_NAT_3D_Coloring_1 = new Dictionary<string, int>();
                dictionaryVIS_NAT_3D_Coloring_1.Add("CAC_CE3DO", 1);
                dictionaryVIS_NAT_3D_Coloring_1.Add("UAC_CE3DO", 6);
                return dictionaryVIS_NAT_3D_Coloring_1;
            // CAC_PMCPA is 1 and UAC_PMCPA carries 4. The trailing A keeps them apart from the
            // PMCP keys of VIS_KIN_1_Master_Pieces.
            case "VIS_KIN_Master_Pieces_Calbenix_1":
                Dictionary<string, int> dictionaryVIS_KIN_Master_Pieces_Calbenix_1 = new Dictionary<string, int>();
                dictionaryVIS_KIN_Master_Pieces_Calbenix_1.Add("CAC_PMCPA", 1);
                dictionaryVIS_KIN_Master_Pieces_Calbenix_1.Add("UAC_PMCPA", 4);
                return dictionaryVIS_KIN_Master_Pieces_Calbenix_1;
            // CAC_PMSH is 1 and UAC_PMSH carries 6. Stickers_Histories levels 2 and 3 keep the
            // value 6 with other suffixes.
            case "VIS_NAT_Stickers_Histories_1":
                Dictionary<string, int> dictionaryVIS_NAT_Stickers_Histories_1 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Stickers_Histories_1.Add("CAC_PMSH", 1);
                dictionaryVIS_NAT_Stickers_Histories_1.Add("UAC_PMSH", 6);
                return dictionaryVIS_NAT_Stickers_Histories_1;
            // CAC_SSDRA is 1 and UAC_SSDRA carries 5.
            case "VIS_MAT_Step_Drawing_1":
                Dictionary<string, int> dictionaryVIS_MAT_Step_Drawing_1 = new Dictionary<string, int>();
                dictionaryVIS_MAT_Step_Drawing_1.Add("CAC_SSDRA", 1);
                dictionaryVIS_MAT_Step_Drawing_1.Add("UAC_SSDRA", 5);
                return dictionaryVIS_MAT_Step_Drawing_1;
            // CAC_CMIX1 is 1 and UAC_CMIX1 carries 3. Level 2 doubles the value to 6.
            case "VIS_MAT_Color_Mixer_1":
                Dictionary<string, int> dictionaryVIS_MAT_Color_Mixer_1 = new Dictionary<string, int>();
                dictionaryVIS_MAT_Color_Mixer_1.Add("CAC_CMIX1", 1);
                dictionaryVIS_MAT_Color_Mixer_1.Add("UAC_CMIX1", 3);
                return dictionaryVIS_MAT_Color_Mixer_1;
            // Level 2 of Color_Mixer: CAC_CMIX2 is 1 and UAC_CMIX2 carries 6.
            case "VIS_MAT_Color_Mixer_2":
                Dictionary<string, int> dictionaryVIS_MAT_Color_Mixer_2 = new Dictionary<string, int>();
                dictionaryVIS_MAT_Color_Mixer_2.Add("CAC_CMIX2", 1);
                dictionaryVIS_MAT_Color_Mixer_2.Add("UAC_CMIX2", 6);
                return dictionaryVIS_MAT_Color_Mixer_2;
            // CAC_MCLAY is 1 and UAC_MCLAY carries 18.
            case "KIN_VIS_Modeling_Clay_1":
                Dictionary<string, int> dictionaryKIN_VIS_Modeling_Clay_1 = new Dictionary<string, int>();
                dictionaryKIN_VIS_Modeling_Clay_1.Add("CAC_MCLAY", 1);
                dictionaryKIN_VIS_Modeling_Clay_1.Add("UAC_MCLAY", 18);
                return dictionaryKIN_VIS_Modeling_Clay_1;
            // CAC_CHCIRC is 1 and UAC_CHCIRC carries 8.
            case "VIS_KIN_Chromatic_Circle_1":
                Dictionary<string, int> dictionaryVIS_KIN_Chromatic_Circle_1 = new Dictionary<string, int>();
                dictionaryVIS_KIN_Chromatic_Circle_1.Add("CAC_CHCIRC", 1);
                dictionaryVIS_KIN_Chromatic_Circle_1.Add("UAC_CHCIRC", 8);
                return dictionaryVIS_KIN_Chromatic_Circle_1;
            // CAC_STIDP is 1 and UAC_STIDP carries 6.
            case "VIS_NAT_Stickers_Histories_2":
                Dictionary<string, int> dictionaryVIS_NAT_Stickers_Histories_2 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Stickers_Histories_2.Add("CAC_STIDP", 1);
                dictionaryVIS_NAT_Stickers_Histories_2.Add("UAC_STIDP", 6);
                return dictionaryVIS_NAT_Stickers_Histories_2;
            // CAC_STIDG is 1 and UAC_STIDG carries 6. The last letter G is what separates these
            // keys from the STIDP pair above.
            case "VIS_NAT_Stickers_Histories_3":
                Dictionary<string, int> dictionaryVIS_NAT_Stickers_Histories_3 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Stickers_Histories_3.Add("CAC_STIDG", 1);
                dictionaryVIS_NAT_Stickers_Histories_3.Add("UAC_STIDG", 6);
                return dictionaryVIS_NAT_Stickers_Histories_3;
            // Both values are 1 here, so the UAC_ key holds a single count rather than a list of
            // items.
            case "KIN_VIS_Runner_Pets_1":
                Dictionary<string, int> dictionaryKIN_VIS_Runner_Pets_1 = new Dictionary<string, int>();
                dictionaryKIN_VIS_Runner_Pets_1.Add("CAC_RUNP", 1);
                dictionaryKIN_VIS_Runner_Pets_1.Add("UAC_RUNP", 1);
                return dictionaryKIN_VIS_Runner_Pets_1;
            // This case has the same shape as Runner_Pets_1 with RUNG in place of RUNP: both
            // values are 1.
            case "KIN_VIS_Runner_Pets_2":
                Dictionary<string, int> dictionaryKIN_VIS_Runner_Pets_2 = new Dictionary<string, int>();
                dictionaryKIN_VIS_Runner_Pets_2.Add("CAC_RUNG", 1);
                dictionaryKIN_VIS_Runner_Pets_2.Add("UAC_RUNG", 1);
                return dictionaryKIN_VIS_Runner_Pets_2;
            // CAC_ORDSD and UAC_ORDSD are both 1.
            case "VIS_KIN_Order_Size_Dogs_1":
                Dictionary<string, int> dictionaryVIS_KIN_Order_Size_Dogs_1 = new Dictionary<string, int>();
                dictionaryVIS_KIN_Order_Size_Dogs_1.Add("CAC_ORDSD", 1);
                dictionaryVIS_KIN_Order_Size_Dogs_1.Add("UAC_ORDSD", 1);
                return dictionaryVIS_KIN_Order_Size_Dogs_1;
            // CAC_HCAREP is 7, matching seven UAC_ keys at 1 each. All seven suffixes end in P.
            case "INTER_VIS_Home_Care_1":
                Dictionary<string, int> dictionaryINTER_VIS_Home_Care_1 = new Dictionary<string, int>();
                dictionaryINTER_VIS_Home_Care_1.Add("CAC_HCAREP", 7);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_SVEGMP", 1);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_CIAHMP", 1);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_CIDBMP", 1);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_CISAMP", 1);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_CICPMP", 1);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_CIPRAP", 1);
                dictionaryINTER_VIS_Home_Care_1.Add("UAC_CICPBP", 1);
                return dictionaryINTER_VIS_Home_Care_1;
            // This case mirrors Home_Care_1 with every suffix ending in G instead of P. CAC_HCAREG
            // is 7, matching its seven UAC_ keys.
            case "INTER_VIS_Home_Care_2":
                Dictionary<string, int> dictionaryINTER_VIS_Home_Care_2 = new Dictionary<string, int>();
                dictionaryINTER_VIS_Home_Care_2.Add("CAC_HCAREG", 7);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_SVEGMG", 1);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_CIAHMG", 1);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_CIDBMG", 1);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_CISAMG", 1);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_CICPMG", 1);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_CIPRAG", 1);
                dictionaryINTER_VIS_Home_Care_2.Add("UAC_CICPBG", 1);
                return dictionaryINTER_VIS_Home_Care_2;
            // CAC_HOSHO1 is 5, matching the five UAC_ keys at 1 each.
            case "INTER_NAT_Home_Shower_1":
                Dictionary<string, int> dictionaryINTER_NAT_Home_Shower_1 = new Dictionary<string, int>();
                dictionaryINTER_NAT_Home_Shower_1.Add("CAC_HOSHO1", 5);
                dictionaryINTER_NAT_Home_Shower_1.Add("UAC_ALLA", 1);
                dictionaryINTER_NAT_Home_Shower_1.Add("UAC_AESB", 1);
                dictionaryINTER_NAT_Home_Shower_1.Add("UAC_LEPE", 1);
                dictionaryINTER_NAT_Home_Shower_1.Add("UAC_SELP", 1);
                dictionaryINTER_NAT_Home_Shower_1.Add("UAC_PPLM", 1);
                return dictionaryINTER_NAT_Home_Shower_1;
            // CAC_CIDAM1 and UAC_CIDAM1 are both 1. Feed_Pet_2 repeats this with CIDAM2.
            case "VIS_NAT_Feed_Pet_1":
                Dictionary<string, int> dictionaryVIS_NAT_Feed_Pet_1 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Feed_Pet_1.Add("CAC_CIDAM1", 1);
                dictionaryVIS_NAT_Feed_Pet_1.Add("UAC_CIDAM1", 1);
                return dictionaryVIS_NAT_Feed_Pet_1;
            // CAC_CIDAM2 and UAC_CIDAM2 are both 1.
            case "VIS_NAT_Feed_Pet_2":
                Dictionary<string, int> dictionaryVIS_NAT_Feed_Pet_2 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Feed_Pet_2.Add("CAC_CIDAM2", 1);
                dictionaryVIS_NAT_Feed_Pet_2.Add("UAC_CIDAM2", 1);
                return dictionaryVIS_NAT_Feed_Pet_2;
            // CAC_CPCICP and UAC_CPCICP are both 1.
            case "VIS_NAT_Pet_Take_Care_1":
                Dictionary<string, int> dictionaryVIS_NAT_Pet_Take_Care_1 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Pet_Take_Care_1.Add("CAC_CPCICP", 1);
                dictionaryVIS_NAT_Pet_Take_Care_1.Add("UAC_CPCICP", 1);
                return dictionaryVIS_NAT_Pet_Take_Care_1;
            // CAC_CPCICG and UAC_CPCICG are both 1. They differ from the pair above only in the
            // final letter.
            case "VIS_NAT_Pet_Take_Care_2":
                Dictionary<string, int> dictionaryVIS_NAT_Pet_Take_Care_2 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Pet_Take_Care_2.Add("CAC_CPCICG", 1);
                dictionaryVIS_NAT_Pet_Take_Care_2.Add("UAC_CPCICG", 1);
                return dictionaryVIS_NAT_Pet_Take_Care_2;
            // CAC_HOADOP1 and UAC_HOADOP1 are both 1.
            case "VIS_NAT_Home_Adopt_1":
                Dictionary<string, int> dictionaryVIS_NAT_Home_Adopt_1 = new Dictionary<string, int>();
                dictionaryVIS_NAT_Home_Adopt_1.Add("CAC_HOADOP1", 1);
                dictionaryVIS_NAT_Home_Adopt_1.Add("UAC_HOADOP1", 1);
                return dictionaryVIS_NAT_Home_Adopt_1;
            // CAC_RLSPV is 10. The UAC_RSLV keys are five with U after RSLV and five with L,
            // suffixed A, E, I, O and U, so 5 + 5 = 10 keys at 1 each.
            case "KIN_LIN_Script_Letters_Pair_Vocals":
                Dictionary<string, int> dictionaryKIN_LIN_Script_Letters_Pair_Vocals = new Dictionary<string, int>();
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("CAC_RLSPV", 10);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVUA", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVUE", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVUI", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVUO", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVUU", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVLA", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVLE", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVLI", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVLO", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Vocals.Add("UAC_RSLVLU", 1);
                return dictionaryKIN_LIN_Script_Letters_Pair_Vocals;
            // CAC_RLSPC is 44. The UAC_RSLCU run has 21 single-letter suffixes plus NN, which is
            // 22 keys, and the UAC_RSLCL run repeats the same 22, so 22 + 22 = 44.
            case "KIN_LIN_Script_Letters_Pair_Consonants":
                Dictionary<string, int> dictionaryKIN_LIN_Script_Letters_Pair_Consonants = new Dictionary<string, int>();
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("CAC_RLSPC", 44);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUB", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUC", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUD", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUF", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUG", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUH", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUJ", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUK", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUL", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUM", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUN", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUP", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUQ", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUR", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUS", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUT", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUV", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUW", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUX", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUY", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUZ", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCUNN", 1);
                // This starts the second run of 22 keys, identical to the first except that RSLCL
                // replaces RSLCU. Editing one run without the other changes the count away from
                // 44.
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLB", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLC", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLD", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLF", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLG", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLH", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLJ", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLK", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLL", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLM", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLN", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLP", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLQ", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLR", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLS", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLT", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLV", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLW", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLX", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLY", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLZ", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants.Add("UAC_RSLCLNN", 1);
                return dictionaryKIN_LIN_Script_Letters_Pair_Consonants;
            // CAC_RLSPC2 is 18. There are nine UAC_RSLCU2 keys and nine UAC_RSLCL2 keys with the
            // same suffixes, so 9 + 9 = 18.
            case "KIN_LIN_Script_Letters_Pair_Consonants_2":
                Dictionary<string, int> dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2 = new Dictionary<string, int>();
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("CAC_RLSPC2", 18);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2Z", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2LL", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2NN", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2V", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2CH", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2K", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2X", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2Y", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCU2W", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2Z", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2LL", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2NN", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2V", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2CH", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2K", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2X", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2Y", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2.Add("UAC_RSLCL2W", 1);
                return dictionaryKIN_LIN_Script_Letters_Pair_Consonants_2;
            // CAC_RLCPV is 10, matching five UAC_RRLVU keys and five UAC_RRLVL keys, each suffixed
            // A, E, I, O and U.
            case "KIN_LIN_Cursive_Letters_Pair_Vocals":
                Dictionary<string, int> dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals = new Dictionary<string, int>();
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("CAC_RLCPV", 10);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVUA", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVUE", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVUI", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVUO", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVUU", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVLA", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVLE", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVLI", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVLO", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals.Add("UAC_RRLVLU", 1);
                return dictionaryKIN_LIN_Cursive_Letters_Pair_Vocals;
            // CAC_RECW1 is 5, matching five UAC_RECW1 keys, one per vowel suffix, at 6 each, so
            // their values sum to 30.
            case "LIN_VIS_Recognize_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_1.Add("CAC_RECW1", 5);
                dictionaryLIN_VIS_Recognize_Words_1.Add("UAC_RECW1A", 6);
                dictionaryLIN_VIS_Recognize_Words_1.Add("UAC_RECW1E", 6);
                dictionaryLIN_VIS_Recognize_Words_1.Add("UAC_RECW1I", 6);
                dictionaryLIN_VIS_Recognize_Words_1.Add("UAC_RECW1O", 6);
                dictionaryLIN_VIS_Recognize_Words_1.Add("UAC_RECW1U", 6);
                return dictionaryLIN_VIS_Recognize_Words_1;
            // CAC_RLCPC is 44: 22 UAC_RRLCU keys plus 22 UAC_RRLCL keys. This is the same layout
            // as the script consonant case with RRL instead of RSL.
            case "KIN_LIN_Cursive_Letters_Pair_Consonants":
                Dictionary<string, int> dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants = new Dictionary<string, int>();
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("CAC_RLCPC", 44);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUB", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUC", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUD", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUF", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUG", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUH", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUJ", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUK", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUL", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUM", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUN", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUP", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUQ", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUR", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUS", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUT", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUV", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUW", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUX", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUY", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUZ", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCUNN", 1);
                // This is the lowercase run of 22 keys, the second half of the 44.
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLB", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLC", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLD", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLF", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLG", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLH", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLJ", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLK", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLL", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLM", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLN", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLP", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLQ", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLR", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLS", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLT", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLV", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLW", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLX", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLY", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLZ", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants.Add("UAC_RRLCLNN", 1);
                return dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants;
            // CAC_SAID1 is 2, matching the two UAC_SAID1 keys, whose values 15 + 18 sum to 33.
            case "LIN_VIS_Select_Image_Article_1":
                Dictionary<string, int> dictionaryLIN_VIS_Select_Image_Article_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Select_Image_Article_1.Add("CAC_SAID1", 2);
                dictionaryLIN_VIS_Select_Image_Article_1.Add("UAC_SAID1LA", 15);
                dictionaryLIN_VIS_Select_Image_Article_1.Add("UAC_SAID1EL", 18);
                return dictionaryLIN_VIS_Select_Image_Article_1;
            // CAC_RISW1 is 1 and UAC_RISW1 carries 16.
            case "LIN_VIS_Identify_Syllable_Word_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Syllable_Word_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Syllable_Word_1.Add("CAC_RISW1", 1);
                dictionaryLIN_VIS_Identify_Syllable_Word_1.Add("UAC_RISW1", 16);
                return dictionaryLIN_VIS_Identify_Syllable_Word_1;
            // CAC_RECW3 is 5, matching five UAC_RECW3 keys, whose values 3 + 3 + 4 + 4 + 4 sum to
            // 18.
            case "LIN_VIS_Recognize_Words_3":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_3.Add("CAC_RECW3", 5);
                dictionaryLIN_VIS_Recognize_Words_3.Add("UAC_RECW3PA", 3);
                dictionaryLIN_VIS_Recognize_Words_3.Add("UAC_RECW3PE", 3);
                dictionaryLIN_VIS_Recognize_Words_3.Add("UAC_RECW3PI", 4);
                dictionaryLIN_VIS_Recognize_Words_3.Add("UAC_RECW3PO", 4);
                dictionaryLIN_VIS_Recognize_Words_3.Add("UAC_RECW3PU", 4);
                return dictionaryLIN_VIS_Recognize_Words_3;
            // CAC_SAID2 is 2, matching two UAC_SAID2 keys, whose values 9 + 8 sum to 17.
            case "LIN_VIS_Select_Image_Article_2":
                Dictionary<string, int> dictionaryLIN_VIS_Select_Image_Article_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Select_Image_Article_2.Add("CAC_SAID2", 2);
                dictionaryLIN_VIS_Select_Image_Article_2.Add("UAC_SAID2LAS", 9);
                dictionaryLIN_VIS_Select_Image_Article_2.Add("UAC_SAID2LOS", 8);
                return dictionaryLIN_VIS_Select_Image_Article_2;
            // CAC_DWSL2 and UAC_DWSL2 are both 1. Other Discover_Words_Start_Letter levels range
            // from 1 up to 26 for the UAC_ value.
            case "LIN_KIN_Discover_Words_Start_Letter_2":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_2 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_2.Add("CAC_DWSL2", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_2.Add("UAC_DWSL2", 1);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_2;
            // CAC_RECW2 is 3, matching three UAC_RECW2 keys, whose values 7 + 4 + 5 sum to 16.
            case "LIN_VIS_Recognize_Words_2":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_2.Add("CAC_RECW2", 3);
                dictionaryLIN_VIS_Recognize_Words_2.Add("UAC_RECW2CA", 7);
                dictionaryLIN_VIS_Recognize_Words_2.Add("UAC_RECW2CU", 4);
                dictionaryLIN_VIS_Recognize_Words_2.Add("UAC_RECW2CO", 5);
                return dictionaryLIN_VIS_Recognize_Words_2;
            // Level 1 of Discover_Words_Start_Letter: CAC_DWSL1 and UAC_DWSL1 are both 1.
            case "LIN_KIN_Discover_Words_Start_Letter_1":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_1.Add("CAC_DWSL1", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_1.Add("UAC_DWSL1", 1);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_1;
            // Level 7 of Discover_Words_Start_Letter: CAC_DWSL7 and UAC_DWSL7 are both 1.
            case "LIN_KIN_Discover_Words_Start_Letter_7":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_7 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_7.Add("CAC_DWSL7", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_7.Add("UAC_DWSL7", 1);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_7;
            // CAC_SEWRR1 and UAC_SEWRR1 are both 1.
            case "LIN_VIS_Select_Words_RR_1":
                Dictionary<string, int> dictionaryLIN_VIS_Select_Words_RR_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Select_Words_RR_1.Add("CAC_SEWRR1", 1);
                dictionaryLIN_VIS_Select_Words_RR_1.Add("UAC_SEWRR1", 1);
                return dictionaryLIN_VIS_Select_Words_RR_1;
            // CAC_FOWC1 is 1 and UAC_FOWC1 carries 6. Form_Words_Contain levels 2 to 5 use 10, 12,
            // 6 and 12.
            case "LIN_VIS_Form_Words_Contain_1":
                Dictionary<string, int> dictionaryLIN_VIS_Form_Words_Contain_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Form_Words_Contain_1.Add("CAC_FOWC1", 1);
                dictionaryLIN_VIS_Form_Words_Contain_1.Add("UAC_FOWC1", 6);
                return dictionaryLIN_VIS_Form_Words_Contain_1;
            // CAC_OWRS1 is 1 and UAC_OWRS1 carries 6, the same as level 2.
            case "LIN_VIS_Order_Words_Sentence_1":
                Dictionary<string, int> dictionaryLIN_VIS_Order_Words_Sentence_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Order_Words_Sentence_1.Add("CAC_OWRS1", 1);
                dictionaryLIN_VIS_Order_Words_Sentence_1.Add("UAC_OWRS1", 6);
                return dictionaryLIN_VIS_Order_Words_Sentence_1;
            // CAC_SEWJ1 and UAC_SEWJ1 are both 1.
            case "LIN_VIS_Select_Words_J_1":
                Dictionary<string, int> dictionaryLIN_VIS_Select_Words_J_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Select_Words_J_1.Add("CAC_SEWJ1", 1);
                dictionaryLIN_VIS_Select_Words_J_1.Add("UAC_SEWJ1", 1);
                return dictionaryLIN_VIS_Select_Words_J_1;
            // CAC_RECW4 is 3, matching three UAC_RECW4 keys at 6 each, so their values sum to 18.
            case "LIN_VIS_Recognize_Words_4":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_4 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_4.Add("CAC_RECW4", 3);
                dictionaryLIN_VIS_Recognize_Words_4.Add("UAC_RECW4GA", 6);
                dictionaryLIN_VIS_Recognize_Words_4.Add("UAC_RECW4GO", 6);
                dictionaryLIN_VIS_Recognize_Words_4.Add("UAC_RECW4GU", 6);
                return dictionaryLIN_VIS_Recognize_Words_4;
            // This case has the same numbers as level 4 under RECW5 keys: CAC_ is 3, with three
            // UAC_ keys at 6 each.
            case "LIN_VIS_Recognize_Words_5":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_5 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_5.Add("CAC_RECW5", 3);
                dictionaryLIN_VIS_Recognize_Words_5.Add("UAC_RECW5GA", 6);
                dictionaryLIN_VIS_Recognize_Words_5.Add("UAC_RECW5GO", 6);
                dictionaryLIN_VIS_Recognize_Words_5.Add("UAC_RECW5GU", 6);
                return dictionaryLIN_VIS_Recognize_Words_5;
            // CAC_RECW6 is 3, and each UAC_RECW6 key below carries 6.
            case "LIN_VIS_Recognize_Words_6":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_6 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_6.Add("CAC_RECW6", 3);
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GA", 6);
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GO", 6);
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GE", 6);
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GI", 6);
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GU", 6);
                // UAC_RECW6GUI and UAC_RECW6GU are separate keys even though one string starts
                // with the other, because Dictionary matches whole strings.
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GUI", 6);
                dictionaryLIN_VIS_Recognize_Words_6.Add("UAC_RECW6GUE", 6);
                return dictionaryLIN_VIS_Recognize_Words_6;
            // Level 2 of Form_Words_Contain: CAC_FOWC2 is 1 and UAC_FOWC2 carries 10.
            case "LIN_VIS_Form_Words_Contain_2":
                Dictionary<string, int> dictionaryLIN_VIS_Form_Words_Contain_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Form_Words_Contain_2.Add("CAC_FOWC2", 1);
                dictionaryLIN_VIS_Form_Words_Contain_2.Add("UAC_FOWC2", 10);
                return dictionaryLIN_VIS_Form_Words_Contain_2;
            // CAC_IDART1 is 4, matching four UAC_IDA1 keys, whose values 7 + 7 + 6 + 6 sum to 26.
            case "LIN_VIS_Identify_Article_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Article_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Article_1.Add("CAC_IDART1", 4);
                dictionaryLIN_VIS_Identify_Article_1.Add("UAC_IDA1UN", 7);
                dictionaryLIN_VIS_Identify_Article_1.Add("UAC_IDA1UNA", 7);
                dictionaryLIN_VIS_Identify_Article_1.Add("UAC_IDA1UNOS", 6);
                dictionaryLIN_VIS_Identify_Article_1.Add("UAC_IDA1UNAS", 6);
                return dictionaryLIN_VIS_Identify_Article_1;
            // CAC_REWF1 is 3, matching three UAC_REWF1 keys suffixed 2, 3 and 4, whose values 7 +
            // 9 + 5 sum to 21.
            case "LIN_VIS_Read_Words_F_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Words_F_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Words_F_1.Add("CAC_REWF1", 3);
                dictionaryLIN_VIS_Read_Words_F_1.Add("UAC_REWF12", 7);
                dictionaryLIN_VIS_Read_Words_F_1.Add("UAC_REWF13", 9);
                dictionaryLIN_VIS_Read_Words_F_1.Add("UAC_REWF14", 5);
                return dictionaryLIN_VIS_Read_Words_F_1;
            // CAC_RESSR1 is 2, matching two UAC_RESSR1 keys at 5 each, so their values sum to 10.
            case "LIN_VIS_Recognize_Strong_Soft_R_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Strong_Soft_R_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_1.Add("CAC_RESSR1", 2);
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_1.Add("UAC_RESSR1SOF", 5);
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_1.Add("UAC_RESSR1STR", 5);
                return dictionaryLIN_VIS_Recognize_Strong_Soft_R_1;
            // CAC_RLCPC2 is 18, matching nine UAC_RRLCU2 keys plus nine UAC_RRLCL2 keys with the
            // same suffixes.
            case "KIN_LIN_Cursive_Letters_Pair_Consonants_2":
                Dictionary<string, int> dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2 = new Dictionary<string, int>();
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("CAC_RLCPC2", 18);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2Z", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2LL", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2NN", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2V", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2CH", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2K", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2X", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2Y", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCU2W", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2Z", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2LL", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2NN", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2V", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2CH", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2K", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2X", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2Y", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2.Add("UAC_RRLCL2W", 1);
                return dictionaryKIN_LIN_Cursive_Letters_Pair_Consonants_2;
            // Level 3 of Count_Syllables_Filling: CAC_CSF3 is 1 and UAC_CSF3 carries 20.
            case "LIN_MAT_Count_Syllables_Filling_3":
                Dictionary<string, int> dictionaryLIN_MAT_Count_Syllables_Filling_3 = new Dictionary<string, int>();
                dictionaryLIN_MAT_Count_Syllables_Filling_3.Add("CAC_CSF3", 1);
                dictionaryLIN_MAT_Count_Syllables_Filling_3.Add("UAC_CSF3", 20);
                return dictionaryLIN_MAT_Count_Syllables_Filling_3;
            // CAC_ROSW1 is 1 and UAC_ROSW1 carries 12.
            case "LIN_VIS_Underline_Word_1":
                Dictionary<string, int> dictionaryLIN_VIS_Underline_Word_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Underline_Word_1.Add("CAC_ROSW1", 1);
                dictionaryLIN_VIS_Underline_Word_1.Add("UAC_ROSW1", 12);
                return dictionaryLIN_VIS_Underline_Word_1;
            // CAC_RERE1 is 1 and UAC_RERE1 carries 18.
            case "LIN_KIN_Read_Relation_1":
                Dictionary<string, int> dictionaryLIN_KIN_Read_Relation_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Read_Relation_1.Add("CAC_RERE1", 1);
                dictionaryLIN_KIN_Read_Relation_1.Add("UAC_RERE1", 18);
                return dictionaryLIN_KIN_Read_Relation_1;
            // CAC_REWNN1 is 1 and UAC_REWNN1 carries 42, the largest UAC_ value in the table.
            case "LIN_VIS_Read_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Words_1.Add("CAC_REWNN1", 1);
                dictionaryLIN_VIS_Read_Words_1.Add("UAC_REWNN1", 42);
                return dictionaryLIN_VIS_Read_Words_1;
            // CAC_CAWSY1 is 1 and UAC_CAWSY1 carries 36. Level 2 drops the value to 16.
            case "LIN_KIN_Classify_Words_Syllables_1":
                Dictionary<string, int> dictionaryLIN_KIN_Classify_Words_Syllables_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Classify_Words_Syllables_1.Add("CAC_CAWSY1", 1);
                dictionaryLIN_KIN_Classify_Words_Syllables_1.Add("UAC_CAWSY1", 36);
                return dictionaryLIN_KIN_Classify_Words_Syllables_1;
            // Level 2 of Classify_Words_Syllables: CAC_CAWSY2 is 1 and UAC_CAWSY2 carries 16.
            case "LIN_KIN_Classify_Words_Syllables_2":
                Dictionary<string, int> dictionaryLIN_KIN_Classify_Words_Syllables_2 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Classify_Words_Syllables_2.Add("CAC_CAWSY2", 1);
                dictionaryLIN_KIN_Classify_Words_Syllables_2.Add("UAC_CAWSY2", 16);
                return dictionaryLIN_KIN_Classify_Words_Syllables_2;
            // CAC_RRWCH1 is 1 and UAC_RRWCH1 carries 22. Level 2 raises the value to 24.
            case "LIN_KIN_Read_Relation_Words_1":
                Dictionary<string, int> dictionaryLIN_KIN_Read_Relation_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Read_Relation_Words_1.Add("CAC_RRWCH1", 1);
                dictionaryLIN_KIN_Read_Relation_Words_1.Add("UAC_RRWCH1", 22);
                return dictionaryLIN_KIN_Read_Relation_Words_1;
            // Level 4 of Form_Words_Contain: CAC_FOWC4 is 1 and UAC_FOWC4 carries 6. It appears
            // before level 3 here, but case order has no effect on lookup.
            case "LIN_VIS_Form_Words_Contain_4":
                Dictionary<string, int> dictionaryLIN_VIS_Form_Words_Contain_4 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Form_Words_Contain_4.Add("CAC_FOWC4", 1);
                dictionaryLIN_VIS_Form_Words_Contain_4.Add("UAC_FOWC4", 6);
                return dictionaryLIN_VIS_Form_Words_Contain_4;
            // Level 3 of Form_Words_Contain: CAC_FOWC3 is 1 and UAC_FOWC3 carries 12.
            case "LIN_VIS_Form_Words_Contain_3":
                Dictionary<string, int> dictionaryLIN_VIS_Form_Words_Contain_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Form_Words_Contain_3.Add("CAC_FOWC3", 1);
                dictionaryLIN_VIS_Form_Words_Contain_3.Add("UAC_FOWC3", 12);
                return dictionaryLIN_VIS_Form_Words_Contain_3;
            // CAC_WRBR1 is 1 and UAC_WRBR1 carries 25.
            case "LIN_KIN_Words_Relation_Br_1":
                Dictionary<string, int> dictionaryLIN_KIN_Words_Relation_Br_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Words_Relation_Br_1.Add("CAC_WRBR1", 1);
                dictionaryLIN_KIN_Words_Relation_Br_1.Add("UAC_WRBR1", 25);
                return dictionaryLIN_KIN_Words_Relation_Br_1;
            // CAC_COWBL1 is 1 and UAC_COWBL1 carries 9.
            case "LIN_VIS_Completed_Words_Bl_1":
                Dictionary<string, int> dictionaryLIN_VIS_Completed_Words_Bl_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Completed_Words_Bl_1.Add("CAC_COWBL1", 1);
                dictionaryLIN_VIS_Completed_Words_Bl_1.Add("UAC_COWBL1", 9);
                return dictionaryLIN_VIS_Completed_Words_Bl_1;
            // Level 2 of Order_Words_Sentence: CAC_OWRS2 is 1 and UAC_OWRS2 carries 6.
            case "LIN_VIS_Order_Words_Sentence_2":
                Dictionary<string, int> dictionaryLIN_VIS_Order_Words_Sentence_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Order_Words_Sentence_2.Add("CAC_OWRS2", 1);
                dictionaryLIN_VIS_Order_Words_Sentence_2.Add("UAC_OWRS2", 6);
                return dictionaryLIN_VIS_Order_Words_Sentence_2;
            // Level 3 of Discover_Words_Start_Letter: CAC_DWSL3 is 1 and UAC_DWSL3 carries 11.
            case "LIN_KIN_Discover_Words_Start_Letter_3":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_3 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_3.Add("CAC_DWSL3", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_3.Add("UAC_DWSL3", 11);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_3;
            // Level 4 of Discover_Words_Start_Letter: CAC_DWSL4 is 1 and UAC_DWSL4 carries 22.
            case "LIN_KIN_Discover_Words_Start_Letter_4":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_4 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_4.Add("CAC_DWSL4", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_4.Add("UAC_DWSL4", 22);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_4;
            // CAC_WORR1 is 1 and UAC_WORR1 carries 24.
            case "LIN_KIN_Words_Rhyme_Relation_1":
                Dictionary<string, int> dictionaryLIN_KIN_Words_Rhyme_Relation_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Words_Rhyme_Relation_1.Add("CAC_WORR1", 1);
                dictionaryLIN_KIN_Words_Rhyme_Relation_1.Add("UAC_WORR1", 24);
                return dictionaryLIN_KIN_Words_Rhyme_Relation_1;
            // CAC_SAWOK is 1 and UAC_SAWOK carries 8. The FSC_1 variant uses SAWOKF, with a
            // trailing F, and carries 14.
            case "LIN_VIS_2_Space_Words_K":
                Dictionary<string, int> dictionaryLIN_VIS_2_Space_Words_K = new Dictionary<string, int>();
                dictionaryLIN_VIS_2_Space_Words_K.Add("CAC_SAWOK", 1);
                dictionaryLIN_VIS_2_Space_Words_K.Add("UAC_SAWOK", 8);
                return dictionaryLIN_VIS_2_Space_Words_K;
            // CAC_CGRGR is 1 and UAC_CGRGR carries 20.
            case "LIN_VIS_Consonantal_Groups_Read_Gr":
                Dictionary<string, int> dictionaryLIN_VIS_Consonantal_Groups_Read_Gr = new Dictionary<string, int>();
                dictionaryLIN_VIS_Consonantal_Groups_Read_Gr.Add("CAC_CGRGR", 1);
                dictionaryLIN_VIS_Consonantal_Groups_Read_Gr.Add("UAC_CGRGR", 20);
                return dictionaryLIN_VIS_Consonantal_Groups_Read_Gr;
            // CAC_REDW1 is 1 and UAC_REDW1 carries 6.
            case "LIN_VIS_Read_Description_Word_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Description_Word_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Description_Word_1.Add("CAC_REDW1", 1);
                dictionaryLIN_VIS_Read_Description_Word_1.Add("UAC_REDW1", 6);
                return dictionaryLIN_VIS_Read_Description_Word_1;
            // CAC_RWFL1 is 1 and UAC_RWFL1 carries 9.
            case "LIN_VIS_Read_Words_Fl_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Words_Fl_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Words_Fl_1.Add("CAC_RWFL1", 1);
                dictionaryLIN_VIS_Read_Words_Fl_1.Add("UAC_RWFL1", 9);
                return dictionaryLIN_VIS_Read_Words_Fl_1;
            // CAC_CWCR1 is 1 and UAC_CWCR1 carries 12.
            case "LIN_VIS_Complete_Word_CR_1":
                Dictionary<string, int> dictionaryLIN_VIS_Complete_Word_CR_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Complete_Word_CR_1.Add("CAC_CWCR1", 1);
                dictionaryLIN_VIS_Complete_Word_CR_1.Add("UAC_CWCR1", 12);
                return dictionaryLIN_VIS_Complete_Word_CR_1;
            // CAC_RWCL1 and UAC_RWCL1 are both 1. The GL and DR cases below follow the same
            // pattern.
            case "LIN_VIS_Read_Words_CL_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Words_CL_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Words_CL_1.Add("CAC_RWCL1", 1);
                dictionaryLIN_VIS_Read_Words_CL_1.Add("UAC_RWCL1", 1);
                return dictionaryLIN_VIS_Read_Words_CL_1;
            // CAC_RWGL1 and UAC_RWGL1 are both 1.
            case "LIN_VIS_Read_Words_GL_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Words_GL_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Words_GL_1.Add("CAC_RWGL1", 1);
                dictionaryLIN_VIS_Read_Words_GL_1.Add("UAC_RWGL1", 1);
                return dictionaryLIN_VIS_Read_Words_GL_1;
            // CAC_RWDR1 and UAC_RWDR1 are both 1.
            case "LIN_VIS_Read_Words_DR_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Words_DR_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Words_DR_1.Add("CAC_RWDR1", 1);
                dictionaryLIN_VIS_Read_Words_DR_1.Add("UAC_RWDR1", 1);
                return dictionaryLIN_VIS_Read_Words_DR_1;
            // Level 5 of Discover_Words_Start_Letter: CAC_DWSL5 is 1 and UAC_DWSL5 carries 12.
            case "LIN_KIN_Discover_Words_Start_Letter_5":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_5 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_5.Add("CAC_DWSL5", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_5.Add("UAC_DWSL5", 12);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_5;
            // CAC_SEGRO1 is 2, matching two UAC_ keys, whose values 20 + 17 sum to 37.
            case "LIN_VIS_Select_Element_Group_1":
                Dictionary<string, int> dictionaryLIN_VIS_Select_Element_Group_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Select_Element_Group_1.Add("CAC_SEGRO1", 2);
                dictionaryLIN_VIS_Select_Element_Group_1.Add("UAC_SEGBR1", 20);
                dictionaryLIN_VIS_Select_Element_Group_1.Add("UAC_SEGBL1", 17);
                return dictionaryLIN_VIS_Select_Element_Group_1;
            // CAC_SEGRO2 is 2, matching two UAC_ keys at 17 each, so their values sum to 34.
            case "LIN_VIS_Select_Element_Group_2":
                Dictionary<string, int> dictionaryLIN_VIS_Select_Element_Group_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Select_Element_Group_2.Add("CAC_SEGRO2", 2);
                dictionaryLIN_VIS_Select_Element_Group_2.Add("UAC_SEGCR2", 17);
                dictionaryLIN_VIS_Select_Element_Group_2.Add("UAC_SEGCL2", 17);
                return dictionaryLIN_VIS_Select_Element_Group_2;
            // CAC_LREWO1 is 1 and UAC_LREWO1 carries 13.
            case "LIN_KIN_Listening_Relation_Words_1":
                Dictionary<string, int> dictionaryLIN_KIN_Listening_Relation_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Listening_Relation_Words_1.Add("CAC_LREWO1", 1);
                dictionaryLIN_KIN_Listening_Relation_Words_1.Add("UAC_LREWO1", 13);
                return dictionaryLIN_KIN_Listening_Relation_Words_1;
            // CAC_SWDR1 is 1 and UAC_SWDR1 carries 12.
            case "LIN_VIS_2_Space_Words_DR":
                Dictionary<string, int> dictionaryLIN_VIS_2_Space_Words_DR = new Dictionary<string, int>();
                dictionaryLIN_VIS_2_Space_Words_DR.Add("CAC_SWDR1", 1);
                dictionaryLIN_VIS_2_Space_Words_DR.Add("UAC_SWDR1", 12);
                return dictionaryLIN_VIS_2_Space_Words_DR;
            // Level 6 of Discover_Words_Start_Letter: CAC_DWSL6 is 1 and UAC_DWSL6 carries 26, the
            // highest value among its levels.
            case "LIN_KIN_Discover_Words_Start_Letter_6":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_6 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_6.Add("CAC_DWSL6", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_6.Add("UAC_DWSL6", 26);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_6;
            // Level 5 of Form_Words_Contain: CAC_FOWC5 is 1 and UAC_FOWC5 carries 12.
            case "LIN_VIS_Form_Words_Contain_5":
                Dictionary<string, int> dictionaryLIN_VIS_Form_Words_Contain_5 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Form_Words_Contain_5.Add("CAC_FOWC5", 1);
                dictionaryLIN_VIS_Form_Words_Contain_5.Add("UAC_FOWC5", 12);
                return dictionaryLIN_VIS_Form_Words_Contain_5;
            // CAC_COWOR1 is 4, matching four UAC_COWOR1 keys, whose values 2 + 1 + 1 + 2 sum to 6.
            case "LIN_VIS_Complete_Word_1":
                Dictionary<string, int> dictionaryLIN_VIS_Complete_Word_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Complete_Word_1.Add("CAC_COWOR1", 4);
                dictionaryLIN_VIS_Complete_Word_1.Add("UAC_COWOR1GUI", 2);
                dictionaryLIN_VIS_Complete_Word_1.Add("UAC_COWOR1GUE", 1);
                dictionaryLIN_VIS_Complete_Word_1.Add("UAC_COWOR1GUUI", 1);
                dictionaryLIN_VIS_Complete_Word_1.Add("UAC_COWOR1GUUE", 2);
                return dictionaryLIN_VIS_Complete_Word_1;
            // CAC_COWOR2 is 2, matching two UAC_COWOR2 keys, whose values 4 + 5 sum to 9.
            case "LIN_VIS_Complete_Word_2":
                Dictionary<string, int> dictionaryLIN_VIS_Complete_Word_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Complete_Word_2.Add("CAC_COWOR2", 2);
                dictionaryLIN_VIS_Complete_Word_2.Add("UAC_COWOR2GE", 4);
                dictionaryLIN_VIS_Complete_Word_2.Add("UAC_COWOR2GI", 5);
                return dictionaryLIN_VIS_Complete_Word_2;
            // CAC_FOUWQUI1 is 2, matching two UAC_ keys at 9 each, so their values sum to 18.
            case "LIN_VIS_Found_Words_Qui_1":
                Dictionary<string, int> dictionaryLIN_VIS_Found_Words_Qui_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Found_Words_Qui_1.Add("CAC_FOUWQUI1", 2);
                dictionaryLIN_VIS_Found_Words_Qui_1.Add("UAC_FOUWQUI1QUE", 9);
                dictionaryLIN_VIS_Found_Words_Qui_1.Add("UAC_FOUWQUI1QUI", 9);
                return dictionaryLIN_VIS_Found_Words_Qui_1;
            // CAC_CONGRO is 2, matching two UAC_CONGRO keys at 2 each, so their values sum to 4.
            case "LIN_VIS_Consonantal_Groups_Find_Fr_Fl":
                Dictionary<string, int> dictionaryLIN_VIS_Consonantal_Groups_Find_Fr_Fl = new Dictionary<string, int>();
                dictionaryLIN_VIS_Consonantal_Groups_Find_Fr_Fl.Add("CAC_CONGRO", 2);
                dictionaryLIN_VIS_Consonantal_Groups_Find_Fr_Fl.Add("UAC_CONGROFR", 2);
                dictionaryLIN_VIS_Consonantal_Groups_Find_Fr_Fl.Add("UAC_CONGROFL", 2);
                return dictionaryLIN_VIS_Consonantal_Groups_Find_Fr_Fl;
            // CAC_IDART2 is 4, matching four UAC_IDA2 keys, whose values 2 + 1 + 3 + 2 sum to 8.
            case "LIN_VIS_Identify_Article_2":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Article_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Article_2.Add("CAC_IDART2", 4);
                dictionaryLIN_VIS_Identify_Article_2.Add("UAC_IDA2LA", 2);
                dictionaryLIN_VIS_Identify_Article_2.Add("UAC_IDA2LAS", 1);
                dictionaryLIN_VIS_Identify_Article_2.Add("UAC_IDA2LOS", 3);
                dictionaryLIN_VIS_Identify_Article_2.Add("UAC_IDA2EL", 2);
                return dictionaryLIN_VIS_Identify_Article_2;
            // CAC_IDART3 is 4, matching four UAC_IDA3 keys at 2 each, so their values sum to 8.
            case "LIN_VIS_Identify_Article_3":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Article_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Article_3.Add("CAC_IDART3", 4);
                dictionaryLIN_VIS_Identify_Article_3.Add("UAC_IDA3UN", 2);
                dictionaryLIN_VIS_Identify_Article_3.Add("UAC_IDA3UNA", 2);
                dictionaryLIN_VIS_Identify_Article_3.Add("UAC_IDA3UNAS", 2);
                dictionaryLIN_VIS_Identify_Article_3.Add("UAC_IDA3UNOS", 2);
                return dictionaryLIN_VIS_Identify_Article_3;
            // CAC_DGC1 is 3, matching three UAC_DGC1 keys, whose values 8 + 6 + 1 sum to 15.
            // UAC_DGC1TLR is distinct from UAC_DGC1TL despite sharing a prefix.
            case "LIN_KIN_Machine_Words_1":
                Dictionary<string, int> dictionaryLIN_KIN_Machine_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Machine_Words_1.Add("CAC_DGC1", 3);
                dictionaryLIN_KIN_Machine_Words_1.Add("UAC_DGC1TR", 8);
                dictionaryLIN_KIN_Machine_Words_1.Add("UAC_DGC1TL", 6);
                dictionaryLIN_KIN_Machine_Words_1.Add("UAC_DGC1TLR", 1);
                return dictionaryLIN_KIN_Machine_Words_1;
            // CAC_RWNS is 4, matching UAC_RWNS1 through UAC_RWNS4, whose values 2 + 3 + 4 + 1 sum
            // to 10.
            case "LIN_VIS_Recognize_Words_Number_Syllables_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1.Add("CAC_RWNS", 4);
                dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1.Add("UAC_RWNS1", 2);
                dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1.Add("UAC_RWNS2", 3);
                dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1.Add("UAC_RWNS3", 4);
                dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1.Add("UAC_RWNS4", 1);
                return dictionaryLIN_VIS_Recognize_Words_Number_Syllables_1;
            case "LIN_VIS_identify_Personal_Pronouns_1":
                Dictionary<string, int> dictionaryLIN_VIS_identify_Personal_Pronouns_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("CAC_IPP1", 6);
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("UAC_IPP1TU", 1);
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("UAC_IPP1NOS", 2);
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("UAC_IPP1EL", 1);
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("UAC_IPP1ELL", 2);
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("UAC_IPP1YO", 1);
                dictionaryLIN_VIS_identify_Personal_Pronouns_1.Add("UAC_IPP1UST", 1);
                return dictionaryLIN_VIS_identify_Personal_Pronouns_1;
            // CAC_RCPN1 is 2, matching two UAC_RCPN1 keys, whose values 20 + 7 sum to 27.
            case "LIN_VIS_Recognize_Common_Proper_Nouns_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Common_Proper_Nouns_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Common_Proper_Nouns_1.Add("CAC_RCPN1", 2);
                dictionaryLIN_VIS_Recognize_Common_Proper_Nouns_1.Add("UAC_RCPN1C", 20);
                dictionaryLIN_VIS_Recognize_Common_Proper_Nouns_1.Add("UAC_RCPN1P", 7);
                return dictionaryLIN_VIS_Recognize_Common_Proper_Nouns_1;
            // CAC_IWCL1 is 1 and UAC_IWCL1 carries 16.
            case "LIN_VIS_Identify_Words_Start_Capital_Letter_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Words_Start_Capital_Letter_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Words_Start_Capital_Letter_1.Add("CAC_IWCL1", 1);
                dictionaryLIN_VIS_Identify_Words_Start_Capital_Letter_1.Add("UAC_IWCL1", 16);
                return dictionaryLIN_VIS_Identify_Words_Start_Capital_Letter_1;
            // CAC_SLH1 is 6, matching six UAC_SLH1 keys at 1 each. Each suffix letter appears once
            // ending in U and once ending in L.
            case "LIN_VIS_Space_Letters_Handwritten_1":
                Dictionary<string, int> dictionaryLIN_VIS_Space_Letters_Handwritten_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("CAC_SLH1", 6);
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("UAC_SLH1XU", 1);
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("UAC_SLH1XL", 1);
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("UAC_SLH1YU", 1);
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("UAC_SLH1YL", 1);
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("UAC_SLH1ZU", 1);
                dictionaryLIN_VIS_Space_Letters_Handwritten_1.Add("UAC_SLH1ZL", 1);
                return dictionaryLIN_VIS_Space_Letters_Handwritten_1;
            // CAC_KWD1 is 1 and UAC_KWD1 carries 18.
            case "LIN_KIN_Kitchen_Words_Diphthongs_1":
                Dictionary<string, int> dictionaryLIN_KIN_Kitchen_Words_Diphthongs_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Kitchen_Words_Diphthongs_1.Add("CAC_KWD1", 1);
                dictionaryLIN_KIN_Kitchen_Words_Diphthongs_1.Add("UAC_KWD1", 18);
                return dictionaryLIN_KIN_Kitchen_Words_Diphthongs_1;
            // This case has one CAC_ key of 1 and one UAC_ key of 11.
            case "LIN_VIS_Interrog_Phrases_1":
                Dictionary<string, int> dictionaryLIN_VIS_Interrog_Phrases_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Interrog_Phrases_1.Add("CAC_KWD1", 1);
                dictionaryLIN_VIS_Interrog_Phrases_1.Add("UAC_KWD1", 11);
                return dictionaryLIN_VIS_Interrog_Phrases_1;
            // CAC_IDEANT1 is 1 and UAC_IDEANT1 carries 15.
            case "LIN_VIS_Identify_Antonyms_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Antonyms_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Antonyms_1.Add("CAC_IDEANT1", 1);
                dictionaryLIN_VIS_Identify_Antonyms_1.Add("UAC_IDEANT1", 15);
                return dictionaryLIN_VIS_Identify_Antonyms_1;
            // CAC_IWHN1 is 1 and UAC_IWHN1 carries 11.
            case "LIN_VIS_Identify_Words_Homonyms_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Words_Homonyms_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Words_Homonyms_1.Add("CAC_IWHN1", 1);
                dictionaryLIN_VIS_Identify_Words_Homonyms_1.Add("UAC_IWHN1", 11);
                return dictionaryLIN_VIS_Identify_Words_Homonyms_1;
            // CAC_IAW1 and UAC_IAW1 are both 1.
            case "LIN_VIS_Identify_Augmentative_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Augmentative_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Augmentative_Words_1.Add("CAC_IAW1", 1);
                dictionaryLIN_VIS_Identify_Augmentative_Words_1.Add("UAC_IAW1", 1);
                return dictionaryLIN_VIS_Identify_Augmentative_Words_1;
            // CAC_RWSR2 is 3, matching three UAC_RWSR2 keys suffixed 1 to 3, whose values 12 + 9 +
            // 6 sum to 27.
            case "LIN_VIS_Recognize_Strong_Soft_R_2":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Strong_Soft_R_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_2.Add("CAC_RWSR2", 3);
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_2.Add("UAC_RWSR21", 12);
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_2.Add("UAC_RWSR22", 9);
                dictionaryLIN_VIS_Recognize_Strong_Soft_R_2.Add("UAC_RWSR23", 6);
                return dictionaryLIN_VIS_Recognize_Strong_Soft_R_2;
            // CAC_IVT1 is 3, matching three UAC_IVT1 keys at 1 each.
            case "LIN_VIS_Identify_Verb_Tenses_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Verb_Tenses_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Verb_Tenses_1.Add("CAC_IVT1", 3);
                dictionaryLIN_VIS_Identify_Verb_Tenses_1.Add("UAC_IVT1PR", 1);
                dictionaryLIN_VIS_Identify_Verb_Tenses_1.Add("UAC_IVT1PA", 1);
                dictionaryLIN_VIS_Identify_Verb_Tenses_1.Add("UAC_IVT1FU", 1);
                return dictionaryLIN_VIS_Identify_Verb_Tenses_1;
            // CAC_IDW1 is 1 and UAC_IDW1 carries 11.
            case "LIN_VIS_Identify_Diminutive_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Diminutive_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Diminutive_Words_1.Add("CAC_IDW1", 1);
                dictionaryLIN_VIS_Identify_Diminutive_Words_1.Add("UAC_IDW1", 11);
                return dictionaryLIN_VIS_Identify_Diminutive_Words_1;
            // CAC_RRPR1 is 1 and UAC_RRPR1 carries 9.
            case "LIN_VIS_Words_Rhyme_1":
                Dictionary<string, int> dictionaryLIN_VIS_Words_Rhyme_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Words_Rhyme_1.Add("CAC_RRPR1", 1);
                dictionaryLIN_VIS_Words_Rhyme_1.Add("UAC_RRPR1", 9);
                return dictionaryLIN_VIS_Words_Rhyme_1;
            // CAC_RVPC1 is 1 and UAC_RVPC1 carries 12.
            case "LIN_VIS_Recognize_Verbs_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Verbs_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Verbs_1.Add("CAC_RVPC1", 1);
                dictionaryLIN_VIS_Recognize_Verbs_1.Add("UAC_RVPC1", 12);
                return dictionaryLIN_VIS_Recognize_Verbs_1;
            // CAC_DPHO1 is 1 and UAC_DPHO1 carries 12.
            case "LIN_VIS_Identify_Words_Homophones_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identify_Words_Homophones_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identify_Words_Homophones_1.Add("CAC_DPHO1", 1);
                dictionaryLIN_VIS_Identify_Words_Homophones_1.Add("UAC_DPHO1", 12);
                return dictionaryLIN_VIS_Identify_Words_Homophones_1;
            // CAC_CCUS1 is 1 and UAC_CCUS1 carries 5.
            case "LIN_VIS_Understand_Story_1":
                Dictionary<string, int> dictionaryLIN_VIS_Understand_Story_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Understand_Story_1.Add("CAC_CCUS1", 1);
                dictionaryLIN_VIS_Understand_Story_1.Add("UAC_CCUS1", 5);
                return dictionaryLIN_VIS_Understand_Story_1;
            // CAC_RACC3 is 1 and UAC_RACC3 carries 8.
            case "LIN_VIS_Complete_Word_3":
                Dictionary<string, int> dictionaryLIN_VIS_Complete_Word_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Complete_Word_3.Add("CAC_RACC3", 1);
                dictionaryLIN_VIS_Complete_Word_3.Add("UAC_RACC3", 8);
                return dictionaryLIN_VIS_Complete_Word_3;
            // CAC_UGW1 is 2, matching two UAC_UGW1 keys, whose values 9 + 11 sum to 20.
            case "LIN_VIS_Use_Gender_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Use_Gender_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Use_Gender_Words_1.Add("CAC_UGW1", 2);
                dictionaryLIN_VIS_Use_Gender_Words_1.Add("UAC_UGW1F", 9);
                dictionaryLIN_VIS_Use_Gender_Words_1.Add("UAC_UGW1M", 11);
                return dictionaryLIN_VIS_Use_Gender_Words_1;
            // CAC_ISYN1 is 1 and UAC_ISYN1 carries 10.
            case "LIN_VIS_Identifies_Synonyms_1":
                Dictionary<string, int> dictionaryLIN_VIS_Identifies_Synonyms_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Identifies_Synonyms_1.Add("CAC_ISYN1", 1);
                dictionaryLIN_VIS_Identifies_Synonyms_1.Add("UAC_ISYN1", 10);
                return dictionaryLIN_VIS_Identifies_Synonyms_1;
            // CAC_WSP1 is 2, matching two UAC_WSP1 keys, whose values 10 + 8 sum to 18.
            case "LIN_VIS_Words_Singular_Plural_1":
                Dictionary<string, int> dictionaryLIN_VIS_Words_Singular_Plural_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Words_Singular_Plural_1.Add("CAC_WSP1", 2);
                dictionaryLIN_VIS_Words_Singular_Plural_1.Add("UAC_WSP1S", 10);
                dictionaryLIN_VIS_Words_Singular_Plural_1.Add("UAC_WSP1P", 8);
                return dictionaryLIN_VIS_Words_Singular_Plural_1;
            // CAC_CLEG1 is 1 and UAC_CLEG1 carries 4.
            case "LIN_VIS_Comprises_Legends_1":
                Dictionary<string, int> dictionaryLIN_VIS_Comprises_Legends_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Comprises_Legends_1.Add("CAC_CLEG1", 1);
                dictionaryLIN_VIS_Comprises_Legends_1.Add("UAC_CLEG1", 4);
                return dictionaryLIN_VIS_Comprises_Legends_1;
            // CAC_COMFA1 is 1 and UAC_COMFA1 carries 5.
            case "LIN_VIS_Understands_Fable_1":
                Dictionary<string, int> dictionaryLIN_VIS_Understands_Fable_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Understands_Fable_1.Add("CAC_COMFA1", 1);
                dictionaryLIN_VIS_Understands_Fable_1.Add("UAC_COMFA1", 5);
                return dictionaryLIN_VIS_Understands_Fable_1;
            // CAC_RCNO1 is 1 and UAC_RCNO1 carries 3.
            case "LIN_VIS_Read_Comprehensive_News":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Comprehensive_News = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Comprehensive_News.Add("CAC_RCNO1", 1);
                dictionaryLIN_VIS_Read_Comprehensive_News.Add("UAC_RCNO1", 3);
                return dictionaryLIN_VIS_Read_Comprehensive_News;
            // CAC_RCES1 is 1 and UAC_RCES1 carries 10.
            case "LIN_VIS_Read_Comprehensive_Recipes":
                Dictionary<string, int> dictionaryLIN_VIS_Read_Comprehensive_Recipes = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_Comprehensive_Recipes.Add("CAC_RCES1", 1);
                dictionaryLIN_VIS_Read_Comprehensive_Recipes.Add("UAC_RCES1", 10);
                return dictionaryLIN_VIS_Read_Comprehensive_Recipes;
            // CAC_BOPAR1 is 1 and UAC_BOPAR1 carries 8.
            case "LIN_VIS_Body_Parts_1":
                Dictionary<string, int> dictionaryLIN_VIS_Body_Parts_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Body_Parts_1.Add("CAC_BOPAR1", 1);
                dictionaryLIN_VIS_Body_Parts_1.Add("UAC_BOPAR1", 8);
                return dictionaryLIN_VIS_Body_Parts_1;
            // Level 4 of Count_Syllables_Filling: CAC_CSF4 is 1 and UAC_CSF4 carries 24, the
            // highest of its four levels (9, 12, 20, 24).
            case "LIN_MAT_Count_Syllables_Filling_4":
                Dictionary<string, int> dictionaryLIN_MAT_Count_Syllables_Filling_4 = new Dictionary<string, int>();
                dictionaryLIN_MAT_Count_Syllables_Filling_4.Add("CAC_CSF4", 1);
                dictionaryLIN_MAT_Count_Syllables_Filling_4.Add("UAC_CSF4", 24);
                return dictionaryLIN_MAT_Count_Syllables_Filling_4;
            // Level 2 of Read_Relation_Words: CAC_RRWCH2 is 1 and UAC_RRWCH2 carries 24.
            case "LIN_KIN_Read_Relation_Words_2":
                Dictionary<string, int> dictionaryLIN_KIN_Read_Relation_Words_2 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Read_Relation_Words_2.Add("CAC_RRWCH2", 1);
                dictionaryLIN_KIN_Read_Relation_Words_2.Add("UAC_RRWCH2", 24);
                return dictionaryLIN_KIN_Read_Relation_Words_2;
            // CAC_ASOC1 is 1 and UAC_ASOC1 carries 8.
            case "LIN_VIS_Associate_Cognates_1":
                Dictionary<string, int> dictionaryLIN_VIS_Associate_Cognates_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Associate_Cognates_1.Add("CAC_ASOC1", 1);
                dictionaryLIN_VIS_Associate_Cognates_1.Add("UAC_ASOC1", 8);
                return dictionaryLIN_VIS_Associate_Cognates_1;
            // CAC_RE3DF1 is 1 and UAC_RE3DF1 carries 6.
            case "LIN_KIN_Relation_3D_Figures_1":
                Dictionary<string, int> dictionaryLIN_KIN_Relation_3D_Figures_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Relation_3D_Figures_1.Add("CAC_RE3DF1", 1);
                dictionaryLIN_KIN_Relation_3D_Figures_1.Add("UAC_RE3DF1", 6);
                return dictionaryLIN_KIN_Relation_3D_Figures_1;
            // CAC_FAPA1 is 1 and UAC_FAPA1 carries 10.
            case "LIN_VIS_Face_Parts_1":
                Dictionary<string, int> dictionaryLIN_VIS_Face_Parts_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Face_Parts_1.Add("CAC_FAPA1", 1);
                dictionaryLIN_VIS_Face_Parts_1.Add("UAC_FAPA1", 10);
                return dictionaryLIN_VIS_Face_Parts_1;
            // CAC_REUSE1 is 1 and UAC_REUSE1 carries 24.
            case "LIN_KIN_Read_Understand_Select_1":
                Dictionary<string, int> dictionaryLIN_KIN_Read_Understand_Select_1 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Read_Understand_Select_1.Add("CAC_REUSE1", 1);
                dictionaryLIN_KIN_Read_Understand_Select_1.Add("UAC_REUSE1", 24);
                return dictionaryLIN_KIN_Read_Understand_Select_1;
            // CAC_APCOG1 is 1 and UAC_APCOG1 carries 8.
            case "LIN_VIS_Apply_Cognates_1":
                Dictionary<string, int> dictionaryLIN_VIS_Apply_Cognates_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Apply_Cognates_1.Add("CAC_APCOG1", 1);
                dictionaryLIN_VIS_Apply_Cognates_1.Add("UAC_APCOG1", 8);
                return dictionaryLIN_VIS_Apply_Cognates_1;
            // CAC_RWOR1 is 1 and UAC_RWOR1 carries 10.
            case "LIN_VIS_Recognize_Words_Rhyme_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Words_Rhyme_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Words_Rhyme_1.Add("CAC_RWOR1", 1);
                dictionaryLIN_VIS_Recognize_Words_Rhyme_1.Add("UAC_RWOR1", 10);
                return dictionaryLIN_VIS_Recognize_Words_Rhyme_1;
            // CAC_LFPU1 is 1 and UAC_LFPU1 carries 8.
            case "LIN_VIS_Fluently_Read_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Fluently_Read_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Fluently_Read_Words_1.Add("CAC_LFPU1", 1);
                dictionaryLIN_VIS_Fluently_Read_Words_1.Add("UAC_LFPU1", 8);
                return dictionaryLIN_VIS_Fluently_Read_Words_1;
            // CAC_DVOPR1 is 1 and UAC_DVOPR1 carries 9.
            case "LIN_VIS_Vocabulary_Professions_1":
                Dictionary<string, int> dictionaryLIN_VIS_Vocabulary_Professions_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Vocabulary_Professions_1.Add("CAC_DVOPR1", 1);
                dictionaryLIN_VIS_Vocabulary_Professions_1.Add("UAC_DVOPR1", 9);
                return dictionaryLIN_VIS_Vocabulary_Professions_1;
            // CAC_RAC2D1 is 1 and UAC_RAC2D1 carries 7.
            case "LIN_VIS_2D_Cognates_1":
                Dictionary<string, int> dictionaryLIN_VIS_2D_Cognates_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_2D_Cognates_1.Add("CAC_RAC2D1", 1);
                dictionaryLIN_VIS_2D_Cognates_1.Add("UAC_RAC2D1", 7);
                return dictionaryLIN_VIS_2D_Cognates_1;
            // CAC_RSYM1 is 1 and UAC_RSYM1 carries 11.
            case "LIN_VIS_Recognize_Synonym_1":
                Dictionary<string, int> dictionaryLIN_VIS_Recognize_Synonym_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Recognize_Synonym_1.Add("CAC_RSYM1", 1);
                dictionaryLIN_VIS_Recognize_Synonym_1.Add("UAC_RSYM1", 11);
                return dictionaryLIN_VIS_Recognize_Synonym_1;
            // CAC_LCEO1 is 1 and UAC_LCEO1 carries 2.
            case "LIN_VIS_Associate_Articles_1":
                Dictionary<string, int> dictionaryLIN_VIS_Associate_Articles_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Associate_Articles_1.Add("CAC_LCEO1", 1);
                dictionaryLIN_VIS_Associate_Articles_1.Add("UAC_LCEO1", 2);
                return dictionaryLIN_VIS_Associate_Articles_1;
            // CAC_ORWD1 is 1 and UAC_ORWD1 carries 6.
            case "LIN_VIS_Order_Words_1":
                Dictionary<string, int> dictionaryLIN_VIS_Order_Words_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Order_Words_1.Add("CAC_ORWD1", 1);
                dictionaryLIN_VIS_Order_Words_1.Add("UAC_ORWD1", 6);
                return dictionaryLIN_VIS_Order_Words_1;
            // CAC_CTARD1 is 1 and UAC_CTARD1 carries 6.
            case "LIN_VIS_Riddle_1":
                Dictionary<string, int> dictionaryLIN_VIS_Riddle_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Riddle_1.Add("CAC_CTARD1", 1);
                dictionaryLIN_VIS_Riddle_1.Add("UAC_CTARD1", 6);
                return dictionaryLIN_VIS_Riddle_1;
            // CAC_LPTL1 is 1 and UAC_LPTL1 carries 3.
            case "LIN_VIS_Read_TongueTwisters_1":
                Dictionary<string, int> dictionaryLIN_VIS_Read_TongueTwisters_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Read_TongueTwisters_1.Add("CAC_LPTL1", 1);
                dictionaryLIN_VIS_Read_TongueTwisters_1.Add("UAC_LPTL1", 3);
                return dictionaryLIN_VIS_Read_TongueTwisters_1;
            // Level 2 of Stories_FSC: CAC_SFSC2 and UAC_SFSC2 are both 1. The level digit at the
            // end of each key separates levels 1, 2 and 3.
            case "LIN_VIS_Stories_FSC_2":
                Dictionary<string, int> dictionaryLIN_VIS_Stories_FSC_2 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Stories_FSC_2.Add("CAC_SFSC2", 1);
                dictionaryLIN_VIS_Stories_FSC_2.Add("UAC_SFSC2", 1);
                return dictionaryLIN_VIS_Stories_FSC_2;
            // Level 3 of Stories_FSC: CAC_SFSC3 and UAC_SFSC3 are both 1.
            case "LIN_VIS_Stories_FSC_3":
                Dictionary<string, int> dictionaryLIN_VIS_Stories_FSC_3 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Stories_FSC_3.Add("CAC_SFSC3", 1);
                dictionaryLIN_VIS_Stories_FSC_3.Add("UAC_SFSC3", 1);
                return dictionaryLIN_VIS_Stories_FSC_3;
            // Level 4 of Coloring_Syllables: CAC_SOSC4 is 1 and UAC_SOSC4 carries 17.
            case "LIN_VIS_Coloring_Syllables_4":
                Dictionary<string, int> dictionaryLIN_VIS_Coloring_Syllables_4 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Coloring_Syllables_4.Add("CAC_SOSC4", 1);
                dictionaryLIN_VIS_Coloring_Syllables_4.Add("UAC_SOSC4", 17);
                return dictionaryLIN_VIS_Coloring_Syllables_4;
            // CAC_DOBB1 and UAC_DOBB1 are both 1.
            case "LIN_VIS_Dobble_1":
                Dictionary<string, int> dictionaryLIN_VIS_Dobble_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Dobble_1.Add("CAC_DOBB1", 1);
                dictionaryLIN_VIS_Dobble_1.Add("UAC_DOBB1", 1);
                return dictionaryLIN_VIS_Dobble_1;
            // CAC_POSOBJ1 and UAC_POSOBJ1 are both 1.
            case "LIN_VIS_Position_Objects_1":
                Dictionary<string, int> dictionaryLIN_VIS_Position_Objects_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Position_Objects_1.Add("CAC_POSOBJ1", 1);
                dictionaryLIN_VIS_Position_Objects_1.Add("UAC_POSOBJ1", 1);
                return dictionaryLIN_VIS_Position_Objects_1;
            // CAC_VAPSO1 and UAC_VAPSO1 are both 1.
            case "INTER_VIS_Values_Positive_Negative_1":
                Dictionary<string, int> dictionaryINTER_VIS_Values_Positive_Negative_1 = new Dictionary<string, int>();
                dictionaryINTER_VIS_Values_Positive_Negative_1.Add("CAC_VAPSO1", 1);
                dictionaryINTER_VIS_Values_Positive_Negative_1.Add("UAC_VAPSO1", 1);
                return dictionaryINTER_VIS_Values_Positive_Negative_1;
            // Level 1 of Stories_FSC: CAC_SFSC1 and UAC_SFSC1 are both 1. It sits after levels 2
            // and 3, but switch lookup does not depend on case order.
            case "LIN_VIS_Stories_FSC_1":
                Dictionary<string, int> dictionaryLIN_VIS_Stories_FSC_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_Stories_FSC_1.Add("CAC_SFSC1", 1);
                dictionaryLIN_VIS_Stories_FSC_1.Add("UAC_SFSC1", 1);
                return dictionaryLIN_VIS_Stories_FSC_1;
            // CAC_FRP1 and UAC_FRP1 are both 1.
            case "VIS_KIN_1_Free_Painting":
                Dictionary<string, int> dictionaryVIS_KIN_1_Free_Painting = new Dictionary<string, int>();
                dictionaryVIS_KIN_1_Free_Painting.Add("CAC_FRP1", 1);
                dictionaryVIS_KIN_1_Free_Painting.Add("UAC_FRP1", 1);
                return dictionaryVIS_KIN_1_Free_Painting;
            // CAC_IICF2 is 1 and UAC_IICF2 carries 9, the same count as
            // Information_Integration_Cards_1 under IICF1.
            case "LIN_VIS_Information_Integration_Cards_FSC_MX":
                Dictionary<string, int> dictionaryLIN_VIS_Information_Integration_Cards_FSC_MX = new Dictionary<string, int>();
                dictionaryLIN_VIS_Information_Integration_Cards_FSC_MX.Add("CAC_IICF2", 1);
                dictionaryLIN_VIS_Information_Integration_Cards_FSC_MX.Add("UAC_IICF2", 9);
                return dictionaryLIN_VIS_Information_Integration_Cards_FSC_MX;
            // CAC_SAWOKF is 1 and UAC_SAWOKF carries 14. The trailing F keeps these keys separate
            // from the SAWOK pair.
            case "LIN_VIS_2_Space_Words_FSC_1":
                Dictionary<string, int> dictionaryLIN_VIS_2_Space_Words_FSC_1 = new Dictionary<string, int>();
                dictionaryLIN_VIS_2_Space_Words_FSC_1.Add("CAC_SAWOKF", 1);
                dictionaryLIN_VIS_2_Space_Words_FSC_1.Add("UAC_SAWOKF", 14);
                return dictionaryLIN_VIS_2_Space_Words_FSC_1;
            // Level 8 of Discover_Words_Start_Letter: CAC_DWSL8 and UAC_DWSL8 are both 1.
            case "LIN_KIN_Discover_Words_Start_Letter_8":
                Dictionary<string, int> dictionaryLIN_KIN_Discover_Words_Start_Letter_8 = new Dictionary<string, int>();
                dictionaryLIN_KIN_Discover_Words_Start_Letter_8.Add("CAC_DWSL8", 1);
                dictionaryLIN_KIN_Discover_Words_Start_Letter_8.Add("UAC_DWSL8", 1);
                return dictionaryLIN_KIN_Discover_Words_Start_Letter_8;
            // CAC_COLZE and UAC_COLZE are both 1.
            case "VIS_NAT_3D_Coloring_Zeppelin":
                Dictionary<string, int> dictionaryVIS_NAT_3D_Coloring_Zeppelin = new Dictionary<string, int>();
                dictionaryVIS_NAT_3D_Coloring_Zeppelin.Add("CAC_COLZE", 1);
                dictionaryVIS_NAT_3D_Coloring_Zeppelin.Add("UAC_COLZE", 1);
                return dictionaryVIS_NAT_3D_Coloring_Zeppelin;
            // CAC_RLSPCU3 is 8, matching four UAC_RSLCU3 keys and four UAC_RSLCL3 keys suffixed M,
            // P, N and V: 4 + 4 = 8.
            case "KIN_LIN_Cursive_Letters_Pair_TLN3":
                Dictionary<string, int> dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3 = new Dictionary<string, int>();
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("CAC_RLSPCU3", 8);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCU3M", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCU3P", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCU3N", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCU3V", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCL3M", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCL3P", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCL3N", 1);
                dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3.Add("UAC_RSLCL3V", 1);
                return dictionaryKIN_LIN_Cursive_Letters_Pair_TLN3;
            // CAC_RLSPCN3 is 8, with four UAC_RSLCU3N keys and four UAC_RSLCL3N keys. The extra N
            // keeps each key distinct from the similar keys in the case above, such as
            // UAC_RSLCU3M.
            case "KIN_LIN_Script_Letters_Pair_Consonants_TLN3":
                Dictionary<string, int> dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3 = new Dictionary<string, int>();
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("CAC_RLSPCN3", 8);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCU3NM", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCU3NP", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCU3NN", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCU3NV", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCL3NM", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCL3NP", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCL3NN", 1);
                dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3.Add("UAC_RSLCL3NV", 1);
                return dictionaryKIN_LIN_Script_Letters_Pair_Consonants_TLN3;
            // CAC_WNTT2 is 10, matching UAC_WNT2_90 through UAC_WNT2_99. That is 99 − 90 + 1 = 10
            // keys at 1 each. The underscore before the number keeps these keys apart from the
            // UAC_WNT keys of KIN_MAT_1_Numbers.
            case "KIN_MAT_2_Numbers":
                Dictionary<string, int> dictionaryKIN_MAT_2_Numbers = new Dictionary<string, int>();
                dictionaryKIN_MAT_2_Numbers.Add("CAC_WNTT2", 10);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_90", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_91", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_92", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_93", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_94", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_95", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_96", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_97", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_98", 1);
                dictionaryKIN_MAT_2_Numbers.Add("UAC_WNT2_99", 1);
                return dictionaryKIN_MAT_2_Numbers;
            // Any name without a case, including null or a name spelled with different letter
            // case, ends here and returns null instead of an empty dictionary, so callers must
            // test for null before reading.
            default:
                return null;
        }
    }
}
