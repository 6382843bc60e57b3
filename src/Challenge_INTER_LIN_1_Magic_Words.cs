/*
 * Holds the phrase list for one challenge and a static table of on-screen text for each phrase in
 * three languages, and sets the challenge's complexity when it starts. Text is found by language
 * key and then by the phrase's enum value used as an array index, so the enum and every array must
 * stay in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Terapeutic Challenge for level Intermediate, Hearing, Linguistics and number 1, category Magic Words
/// </summary>
public class Challenge_INTER_LIN_1_Magic_Words : Challenge
{

    /// <summary>
    /// Members take implicit values from 0 to 40 in declaration order; inserting one in the middle
    /// shifts every later value, so a string must be inserted at the same position in each language
    /// array.
    /// </summary>
    public enum Phrases
    {
        Can_You_Help_Me,
        Choose_Magic_Word_Correct,
        Excuse_Me,
        Good_Bye,
        /// <summary>
        /// The High and Low variants carry identical text in every language, e.g. both Good_Morning
        /// entries give "GOOD MORNING" in EN, so anything that tells them apart lies outside this
        /// table.
        /// </summary>
        Good_Morning_High,
        Good_Morning_Low,
        Good_Night_High,
        Good_Night_Low,
        Help_Me,
        Help_Me_Find_Cube_With_Letter,
        Help_Me_Power_Off_Lamp,
        Help_Me_Up_The_Ramp_Safely,
        Im_Sleepy,
        Im_Sorry,
        Is_My_Turn,
        /// <summary>
        /// Is_My_Turn and Is_Your_Turn sit at 14 and 15, while Now_Is_My_Turn and Now_Is_Your_Turn
        /// are separate entries at 17 and 18 with their own text.
        /// </summary>
        Is_Your_Turn,
        Lets_Share,
        Now_Is_My_Turn,
        Now_Is_Your_Turn,
        /// <summary>
        /// Both Permission variants share Excuse_Me's text, so in ES all three give "PERMISO" and
        /// in PT "COM LICENÇA".
        /// </summary>
        Permission_High,
        Permission_Low,
        Please,
        /// <summary>
        /// Turn_Off comes before Turn_On, so in ES index 22 gives "APAGAR" and index 23 gives
        /// "ENCENDER".
        /// </summary>
        Turn_Off,
        Turn_On,
        /// <summary>
        /// Sorry and Im_Sorry are separate entries with different text, e.g. "SORRY" versus "IM
        /// SORRY" in EN.
        /// </summary>
        Sorry,
        Thanks,
        What_Magic_Word_Balloon,
        Which_Color_Do_You_Prefer,
        Which_Color_You_Want,
        Which_Is_Magic_Word,
        /// <summary>
        /// Colour names begin here at value 30, after the 30 phrase entries, and run to Yellow at
        /// 40.
        /// </summary>
        Black,
        Blue,
        Light_Blue,
        Green,
        Grey,
        Orange,
        Pink,
        Purple,
        Red,
        White,
        /// <summary>
        /// Yellow is the last member, so 40 is the highest valid index into any array; a value cast
        /// from a larger int falls outside the arrays and throws IndexOutOfRangeException.
        /// </summary>
        Yellow
    }

    /// <summary>
    /// Keyed by "EN", "ES" and "PT", each holding 41 strings, one per enum member; reading with the
    /// indexer and any other key throws KeyNotFoundException. For example,
    /// translations["ES"][(int)Phrases.Thanks] reads index 25 and gives "GRACIAS", and
    /// translations["PT"][(int)Phrases.Red] reads index 38 and gives "VERMELHO". The field is
    /// static and not readonly, so one shared, writable table serves all code.
    /// </summary>
    public static Dictionary<string, string[]> translations = new Dictionary<string, string[]>
        {
                {
                        "EN",
                        new string[]
                        {
                                "CAN YOU HELP ME",
                                "CHOOSE THE CORRECT MAGIC WORD",
                                "EXCUSE ME",
                                "GOOD BYE",
                                "GOOD MORNING",
                                "GOOD MORNING",
                                "GOOD NIGHT",
                                "GOOD NIGHT",
                                "HELP ME",
                                "HELP ME FIND THE CUBE WITH THE LETTER...",
                                "HELP ME POWER OFF THE LAMP",
                                "HELP ME UP THE RAMP SAFELY",
                                "Im_Sleepy",
                                "IM SORRY",
                                "IT'S MY TURN",
                                "IT'S YOUR TURN",
                                "LETS SHARE",
                                "Now_Is_My_Turn",
                                "Now_Is_Your_Turn",
                                "EXCUSE ME",
                                "EXCUSE ME",
                                "PLEASE",
                                "TURN OFF",
                                "TURN ON",
                                "SORRY",
                                "THANKS",
                                "What_Magic_Word_Balloon",
                                "Which_Color_Do_You_Prefer",
                                "Which_Color_You_Want",
                                "Which_Is_Magic_Word",

                                "BLACK",
                                "BLUE",
                                "LIGHT BLUE",
                                "GREEN",
                                "GREY",
                                "ORANGE",
                                "PINK",
                                "PURPLE",
                                "RED",
                                "WHITE",
                                "YELLOW"
                        }
                },
                {
                        "ES",
                        new string[]
                        {
                                "PUEDES AYUDARME",
                                "CHOOSE THE CORRECT MAGIC WORD",
                                "PERMISO",
                                "ADIÓS",
                                "BUENOS DíAS",
                                "BUENOS DíAS",
                                "BUENAS NOCHES",
                                "BUENAS NOCHES",
                                "AYúDAME",
                                "HELP ME FIND THE CUBE WITH THE LETTER...",
                                "HELP ME POWER OFF THE LAMP",
                                "HELP ME UP THE RAMP SAFELY",
                                "Im_Sleepy",
                                "LO SIENTO",
                                "ES MI TURNO",
                                "ES TU TURNO",
                                "COMPARTAMOS",
                                "Now_Is_My_Turn",
                                "Now_Is_Your_Turn",
                                "PERMISO",
                                "PERMISO",
                                "POR FAVOR",
                                "APAGAR",
                                "ENCENDER",
                                "PERDON",
                                "GRACIAS",
                                "What_Magic_Word_Balloon",
                                "Which_Color_Do_You_Prefer",
                                "Which_Color_You_Want",
                                "Which_Is_Magic_Word",

                                "NEGRO",
                                "AZUL",
                                "AZUL CLARO",
                                "VERDE",
                                "GRIS",
                                "NARANJA",
                                "ROSADO",
                                "VIOLETA",
                                "ROJO",
                                "BLANCO",
                                "AMARILLO"
                        }
                },
                {
                        "PT",
                        new string[]
                        {
                                "PODERIA ME AJUDAR",
                                "CHOOSE THE CORRECT MAGIC WORD",
                                "COM LICENÇA",
                                "TCHAU",
                                "BOM DIA",
                                "BOM DIA",
                                "BOA NOITE",
                                "BOA NOITE",
                                "ME AJUDE",
                                "HELP ME FIND THE CUBE WITH THE LETTER...",
                                "HELP ME POWER OFF THE LAMP",
                                "HELP ME UP THE RAMP SAFELY",
                                "Im_Sleepy",
                                "SINTO MUITO",
                                "é A MINHA VEZ",
                                "é A SUA VEZ",
                                "COMPARTILHAMOS",
                                "Now_Is_My_Turn",
                                "Now_Is_Your_Turn",
                                "COM LICENÇA",
                                "COM LICENÇA",
                                "POR FAVOR",
                                "DESLIGAR",
                                "LIGAR",
                                "DESCULPE",
                                "OBRIGADO",
                                "What_Magic_Word_Balloon",
                                "Which_Color_Do_You_Prefer",
                                "Which_Color_You_Want",
                                "Which_Is_Magic_Word",

                                "PRETO",
                                "AZUL",
                                "AZUL CLARO",
                                "VERDE",
                                "CINZENTO",
                                "LARANJA",
                                "ROSA",
                                "VIOLETA",
                                "VERMELHO",
                                "BRANCO",
                                "AMARELO"
                        }
                }
        };

    void Start()
    {
        // Sets the inherited complexity once, when Unity starts this component.
        complexity = TypeComplexity.Moderate;
    }
}
