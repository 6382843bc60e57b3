/*
 * Turns a challenge name into the achievement-card headers for that challenge, as one partial
 * piece of AchievementCardInfo. A single static method logs the name and runs it through one
 * string switch. The matching case builds new CardHeader objects inline and returns them at once,
 * so no fields, caches or other shared state are read or written, and calls can be made in any
 * order. Every case except the drawing challenge returns a one-element list whose element is a
 * main CAC_ card nesting its answer cards. That drawing case instead returns five flat headers,
 * with the root naming the others by string.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AchievementCardInfo
{
	/// <summary>
	/// Returns the achievement-card tree for one challenge. Most challenges yield a one-element
	/// list: a main "CAC_" card holding its "UAC_" answer cards, built with editAnswer: true. A
	/// fresh list is built on every call, so callers may modify the result without affecting later
	/// lookups. Matching is exact and case-sensitive, because C# string switches compare ordinally.
	/// An unrecognised name returns null, not an empty list.
	/// </summary>
	public static List<CardHeader> GetNameListCardsChallenge(string challengeName)
	{
		// The challenge name is logged before the lookup, so unknown names still show up in the
		// log. A null name concatenates as empty text here and then falls through to the default
		// case.
		Debug.Log((object)("<ac><challlenge> GetNameListCardsChallenge() for: " + challengeName));
		// Each case label must be unique, or the compiler rejects the switch. The card names
		// inside different cases are not checked against each other in any way.
		switch (challengeName)
		{
		// Challenge names and card names are spelled exactly as other parts of the app expect
		// them, including irregular spellings. Changing a string here changes which cards are
		// matched.
		case "NAT_VIS_Sources_Energy_1":
			// The main card's stem differs from its answer stems: CAC_FDE1 holds UAC_FEL1P1 and
			// UAC_FEL1P2. Answer names therefore cannot be found by swapping the CAC_ prefix for
			// UAC_. The two answers keep the order P1 then P2.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FDE1", new List<CardHeader>
				{
					new CardHeader("UAC_FEL1P1"),
					new CardHeader("UAC_FEL1P2")
				}, editAnswer: true)
			});
		// This case and the following PK_ and K_ cases share one shape: a single main card holding
		// a single answer card, and the two names differ only in the CAC_ and UAC_ prefix.
		case "PK_LIN_First_Day_School":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PKLFDS", new List<CardHeader> { new CardHeader("UAC_PKLFDS") }, editAnswer: true)
			});
		// The result is a list holding one CAC_PKMNC header, which holds a nested list with one
		// UAC_PKMNC header. Callers reach the answer card through the main card, not at the top
		// level of the returned list.
		case "PK_MAT_Numbers_Cookies":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PKMNC", new List<CardHeader> { new CardHeader("UAC_PKMNC") }, editAnswer: true)
			});
		// Each PK_ challenge maps to a card name beginning CAC_PK, and each K_ challenge below
		// maps to one beginning CAC_K. Each case spells its mapping out in full; none of them
		// computes it from the challenge name.
		case "PK_KIN_First_Olympics":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PKKFO", new List<CardHeader> { new CardHeader("UAC_PKKFO") }, editAnswer: true)
			});
		// A new single-card challenge needs a case with the same nested shape. Leaving out
		// editAnswer: true gives the main header that parameter's default, as happens with the two
		// inner groups of the drawing case further down.
		case "K_MUS_First_Instrument":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KMFI", new List<CardHeader> { new CardHeader("UAC_KMFI") }, editAnswer: true)
			});
		case "K_NAT_Extinction_Dinosaurs":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KNED", new List<CardHeader> { new CardHeader("UAC_KNED") }, editAnswer: true)
			});
		// Each call allocates fresh objects here, including a temporary one-element array that
		// only seeds the returned List. Changes a caller makes to the result therefore never reach
		// later calls.
		case "K_VIS_Trembling_Girl":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KVTG", new List<CardHeader> { new CardHeader("UAC_KVTG") }, editAnswer: true)
			});
		case "K_INTER_My_Pink_Skateboard":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KIMPS", new List<CardHeader> { new CardHeader("UAC_KIMPS") }, editAnswer: true)
			});
		case "K_INTRA_A_Day_Of_Bad_Mood":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KIADBM", new List<CardHeader> { new CardHeader("UAC_KIADBM") }, editAnswer: true)
			});
		// Returns 27 answer cards under CAC_MOIL: the suffixes A to Z in alphabetical order,
		// followed by UAC_COLNN as the last entry.
		case "LIN_VIS_1_Cards":
			// Some answer cards in this list are created with an extra 0 argument, so they use a
			// different CardHeader constructor overload from the rest. Keep that argument if the
			// entries are reordered or copied.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_MOIL", new List<CardHeader>
				{
					new CardHeader("UAC_COLA"),
					new CardHeader("UAC_COLB"),
					new CardHeader("UAC_COLC"),
					new CardHeader("UAC_COLD"),
					new CardHeader("UAC_COLE"),
					new CardHeader("UAC_COLF"),
					new CardHeader("UAC_COLG"),
					new CardHeader("UAC_COLH"),
					new CardHeader("UAC_COLI"),
					new CardHeader("UAC_COLJ"),
					new CardHeader("UAC_COLK"),
					new CardHeader("UAC_COLL"),
					new CardHeader("UAC_COLM"),
					new CardHeader("UAC_COLN"),
					new CardHeader("UAC_COLO"),
					new CardHeader("UAC_COLP"),
					new CardHeader("UAC_COLQ"),
					new CardHeader("UAC_COLR"),
					new CardHeader("UAC_COLS"),
					new CardHeader("UAC_COLT"),
					new CardHeader("UAC_COLU"),
					new CardHeader("UAC_COLV"),
					new CardHeader("UAC_COLW"),
					new CardHeader("UAC_COLX"),
					new CardHeader("UAC_COLY"),
					new CardHeader("UAC_COLZ"),
					new CardHeader("UAC_COLNN", 0)
				}, editAnswer: true)
			});
		// Single answer card: the main name CAC_RWWS and the answer UAC_RWWS share one stem.
		case "LIN_VIS_2_Space":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWWS", new List<CardHeader> { new CardHeader("UAC_RWWS") }, editAnswer: true)
			});
		// This list has two entries that pass 0, one in the middle and one at the end. Their
		// positions are part of the data as written.
		case "LIN_VIS_1_Monster_Letters":
			// That gives 54 answer cards under CAC_ILF: A to Z, then IFMNN, then AA to AZ, then
			// IFMANN. The main stem ILF is not the answer stem IFM, so the two must be edited
			// separately.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ILF", new List<CardHeader>
				{
					new CardHeader("UAC_IFMA"),
					new CardHeader("UAC_IFMB"),
					new CardHeader("UAC_IFMC"),
					new CardHeader("UAC_IFMD"),
					new CardHeader("UAC_IFME"),
					new CardHeader("UAC_IFMF"),
					new CardHeader("UAC_IFMG"),
					new CardHeader("UAC_IFMH"),
					new CardHeader("UAC_IFMI"),
					new CardHeader("UAC_IFMJ"),
					new CardHeader("UAC_IFMK"),
					new CardHeader("UAC_IFML"),
					new CardHeader("UAC_IFMM"),
					new CardHeader("UAC_IFMN"),
					new CardHeader("UAC_IFMO"),
					new CardHeader("UAC_IFMP"),
					new CardHeader("UAC_IFMQ"),
					new CardHeader("UAC_IFMR"),
					new CardHeader("UAC_IFMS"),
					new CardHeader("UAC_IFMT"),
					new CardHeader("UAC_IFMU"),
					new CardHeader("UAC_IFMV"),
					new CardHeader("UAC_IFMW"),
					new CardHeader("UAC_IFMX"),
					new CardHeader("UAC_IFMY"),
					new CardHeader("UAC_IFMZ"),
					new CardHeader("UAC_IFMNN", 0),
					new CardHeader("UAC_IFMAA"),
					new CardHeader("UAC_IFMAB"),
					new CardHeader("UAC_IFMAC"),
					new CardHeader("UAC_IFMAD"),
					new CardHeader("UAC_IFMAE"),
					new CardHeader("UAC_IFMAF"),
					new CardHeader("UAC_IFMAG"),
					new CardHeader("UAC_IFMAH"),
					new CardHeader("UAC_IFMAI"),
					new CardHeader("UAC_IFMAJ"),
					new CardHeader("UAC_IFMAK"),
					new CardHeader("UAC_IFMAL"),
					new CardHeader("UAC_IFMAM"),
					new CardHeader("UAC_IFMAN"),
					new CardHeader("UAC_IFMAO"),
					new CardHeader("UAC_IFMAP"),
					new CardHeader("UAC_IFMAQ"),
					new CardHeader("UAC_IFMAR"),
					new CardHeader("UAC_IFMAS"),
					new CardHeader("UAC_IFMAT"),
					new CardHeader("UAC_IFMAU"),
					new CardHeader("UAC_IFMAV"),
					new CardHeader("UAC_IFMAW"),
					new CardHeader("UAC_IFMAX"),
					new CardHeader("UAC_IFMAY"),
					new CardHeader("UAC_IFMAZ"),
					new CardHeader("UAC_IFMANN", 0)
				}, editAnswer: true)
			});
		// Same 27-entry layout as the LIN_VIS_1_Cards list, with main card CAC_SMOI and answer
		// stem UAC_SPI. UAC_SPII and UAC_SPIN are ordinary letter entries, distinct from the
		// trailing UAC_SPINN.
		case "LIN_VIS_1_Alphabet_Spiral":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SMOI", new List<CardHeader>
				{
					new CardHeader("UAC_SPIA"),
					new CardHeader("UAC_SPIB"),
					new CardHeader("UAC_SPIC"),
					new CardHeader("UAC_SPID"),
					new CardHeader("UAC_SPIE"),
					new CardHeader("UAC_SPIF"),
					new CardHeader("UAC_SPIG"),
					new CardHeader("UAC_SPIH"),
					new CardHeader("UAC_SPII"),
					new CardHeader("UAC_SPIJ"),
					new CardHeader("UAC_SPIK"),
					new CardHeader("UAC_SPIL"),
					new CardHeader("UAC_SPIM"),
					new CardHeader("UAC_SPIN"),
					new CardHeader("UAC_SPIO"),
					new CardHeader("UAC_SPIP"),
					new CardHeader("UAC_SPIQ"),
					new CardHeader("UAC_SPIR"),
					new CardHeader("UAC_SPIS"),
					new CardHeader("UAC_SPIT"),
					new CardHeader("UAC_SPIU"),
					new CardHeader("UAC_SPIV"),
					new CardHeader("UAC_SPIW"),
					new CardHeader("UAC_SPIX"),
					new CardHeader("UAC_SPIY"),
					new CardHeader("UAC_SPIZ"),
					new CardHeader("UAC_SPINN", 0)
				}, editAnswer: true)
			});
		// The answer cards here are numbered 0 to 20, giving 21 entries.
		case "MAT_NAT_1_Animals":
			// The main card is CAC_CTHM and the answer stem is UAC_CECS, so the two cannot be
			// paired by stem. Numbers are written without leading zeros, so UAC_CECS1 and
			// UAC_CECS10 are two different exact names.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CTHM", new List<CardHeader>
				{
					new CardHeader("UAC_CECS0"),
					new CardHeader("UAC_CECS1"),
					new CardHeader("UAC_CECS2"),
					new CardHeader("UAC_CECS3"),
					new CardHeader("UAC_CECS4"),
					new CardHeader("UAC_CECS5"),
					new CardHeader("UAC_CECS6"),
					new CardHeader("UAC_CECS7"),
					new CardHeader("UAC_CECS8"),
					new CardHeader("UAC_CECS9"),
					new CardHeader("UAC_CECS10"),
					new CardHeader("UAC_CECS11"),
					new CardHeader("UAC_CECS12"),
					new CardHeader("UAC_CECS13"),
					new CardHeader("UAC_CECS14"),
					new CardHeader("UAC_CECS15"),
					new CardHeader("UAC_CECS16"),
					new CardHeader("UAC_CECS17"),
					new CardHeader("UAC_CECS18"),
					new CardHeader("UAC_CECS19"),
					new CardHeader("UAC_CECS20")
				}, editAnswer: true)
			});
		// Three answers under CAC_EOPC. The third, UAC_EO2C, includes a digit, and the list keeps
		// the order CC, CT, 2C as written rather than sorted.
		case "MAT_VIS_1_Balloons":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_EOPC", new List<CardHeader>
				{
					new CardHeader("UAC_EOCC"),
					new CardHeader("UAC_EOCT"),
					new CardHeader("UAC_EO2C")
				}, editAnswer: true)
			});
		// Five answer cards under CAC_RLASSE, whose stem the answers do not share; they use RAC
		// instead. Each name is used exactly as spelled here, prefix included.
		case "NAT_VIS_1_Ecosystem":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLASSE", new List<CardHeader>
				{
					new CardHeader("UAC_RACDS"),
					new CardHeader("UAC_RACSA"),
					new CardHeader("UAC_RACSE"),
					new CardHeader("UAD_RACMA"),
					new CardHeader("UAC_RACPO")
				}, editAnswer: true)
			});
		// Five numbered answers, UAC_USN1 to UAC_USN5, in ascending order under CAC_USNUC.
		case "MAT_VIS_1_Sequence":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_USNUC", new List<CardHeader>
				{
					new CardHeader("UAC_USN1"),
					new CardHeader("UAC_USN2"),
					new CardHeader("UAC_USN3"),
					new CardHeader("UAC_USN4"),
					new CardHeader("UAC_USN5")
				}, editAnswer: true)
			});
		// Only the last answer card, ending in 10, passes the extra 0 argument.
		case "MAT_VIS_1_Rings":
			// CAC_SRIN's answers run from 1 to 10 in ascending order, so the list has ten entries.
			// Entries 1 to 9 use the one-argument constructor.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SRIN", new List<CardHeader>
				{
					new CardHeader("UAC_SRIN1"),
					new CardHeader("UAC_SRIN2"),
					new CardHeader("UAC_SRIN3"),
					new CardHeader("UAC_SRIN4"),
					new CardHeader("UAC_SRIN5"),
					new CardHeader("UAC_SRIN6"),
					new CardHeader("UAC_SRIN7"),
					new CardHeader("UAC_SRIN8"),
					new CardHeader("UAC_SRIN9"),
					new CardHeader("UAC_SRIN10", 0)
				}, editAnswer: true)
			});
		// The main card name ends in 10, and the answer cards run from 2 to 10. No answer card is
		// numbered 1.
		case "MAT_NAT_1_Cells":
			// That makes nine entries. The main card's name repeats the suffix of the last answer,
			// but CAC_CNPS10 and UAC_CNPS10 differ in prefix and so are different names.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CNPS10", new List<CardHeader>
				{
					new CardHeader("UAC_CNPS2"),
					new CardHeader("UAC_CNPS3"),
					new CardHeader("UAC_CNPS4"),
					new CardHeader("UAC_CNPS5"),
					new CardHeader("UAC_CNPS6"),
					new CardHeader("UAC_CNPS7"),
					new CardHeader("UAC_CNPS8"),
					new CardHeader("UAC_CNPS9"),
					new CardHeader("UAC_CNPS10")
				}, editAnswer: true)
			});
		// The three Sum_Sets levels follow one pattern: a main card CAC_SDC plus the level number,
		// and one answer whose suffix is 05, 610 or 1120. The answer suffix is not the level
		// number, so each pair of names must be edited by hand.
		case "MAT_VIS_1_Sum_Sets":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SDC1", new List<CardHeader> { new CardHeader("UAC_SDC05") }, editAnswer: true)
			});
		// Level 2 of the same pattern: CAC_SDC2 with UAC_SDC610.
		case "MAT_VIS_2_Sum_Sets":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SDC2", new List<CardHeader> { new CardHeader("UAC_SDC610") }, editAnswer: true)
			});
		// Level 3 of the pattern: CAC_SDC3 with UAC_SDC1120.
		case "MAT_VIS_3_Sum_Sets":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SDC3", new List<CardHeader> { new CardHeader("UAC_SDC1120") }, editAnswer: true)
			});
		// The Subtraction_Sets levels repeat the Sum_Sets layout, with the RDC stem in place of
		// SDC and the same answer suffixes 05, 610 and 1120. The two families stay parallel only
		// if both are edited together.
		case "MAT_VIS_1_Subtraction_Sets":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RDC1", new List<CardHeader> { new CardHeader("UAC_RDC05") }, editAnswer: true)
			});
		case "MAT_VIS_2_Subtraction_Sets":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RDC2", new List<CardHeader> { new CardHeader("UAC_RDC610") }, editAnswer: true)
			});
		case "MAT_VIS_3_Subtraction_Sets":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RDC3", new List<CardHeader> { new CardHeader("UAC_RDC1120") }, editAnswer: true)
			});
		// Two answers, UAC_CEPMA then UAC_CEPME. Neither shares the main stem COWTS.
		case "MAT_VIS_Comparing_Weights_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_COWTS", new List<CardHeader>
				{
					new CardHeader("UAC_CEPMA"),
					new CardHeader("UAC_CEPME")
				}, editAnswer: true)
			});
		// Five answers under CAC_SOIC, all with the ICR stem. UAC_ICRP and UAC_ICRPC are two
		// separate entries, and one name is a prefix of the other.
		case "NAT_KIN_1_Recycle":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SOIC", new List<CardHeader>
				{
					new CardHeader("UAC_ICRP"),
					new CardHeader("UAC_ICRG"),
					new CardHeader("UAC_ICRA"),
					new CardHeader("UAC_ICRPC"),
					new CardHeader("UAC_ICRO")
				}, editAnswer: true)
			});
		// The answer stem RITOX differs from the main stem RROX, and both must be kept as written.
		case "NAT_KIN_Recycle_Ocean_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RROX", new List<CardHeader> { new CardHeader("UAC_RITOX") }, editAnswer: true)
			});
		// Eight answers. The first is UAC_RNDO and the last is UAC_RNDO_, so the trailing
		// underscore is what keeps the two names distinct. Without it, one list would hold two
		// entries with the same name.
		case "MUS_LIN_1_Xylophone":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLNM", new List<CardHeader>
				{
					new CardHeader("UAC_RNDO"),
					new CardHeader("UAC_RNRE"),
					new CardHeader("UAC_RNMI"),
					new CardHeader("UAC_RNFA"),
					new CardHeader("UAC_RNSOL"),
					new CardHeader("UAC_RNLA"),
					new CardHeader("UAC_RNSI"),
					new CardHeader("UAC_RNDO_")
				}, editAnswer: true)
			});
		// Seven answers under CAC_OTLNM, with single-letter suffixes in the order C, D, E, F, G,
		// A, B. That order is not alphabetical and is the order of the returned inner list.
		case "MUS_VIS_1_Notes_Runner":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_OTLNM", new List<CardHeader>
				{
					new CardHeader("UAC_OTLNC"),
					new CardHeader("UAC_OTLND"),
					new CardHeader("UAC_OTLNE"),
					new CardHeader("UAC_OTLNF"),
					new CardHeader("UAC_OTLNG"),
					new CardHeader("UAC_OTLNA"),
					new CardHeader("UAC_OTLNB")
				}, editAnswer: true)
			});
		// Four answers under CAC_RIPST, each adding one letter to that stem: V, C, P, T.
		case "MUS_VIS_Musical_Instruments_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RIPST", new List<CardHeader>
				{
					new CardHeader("UAC_RIPSTV"),
					new CardHeader("UAC_RIPSTC"),
					new CardHeader("UAC_RIPSTP"),
					new CardHeader("UAC_RIPSTT")
				}, editAnswer: true)
			});
		// Three trailing entries here pass the extra 0 argument, and the lowercase case below
		// repeats the same pattern.
		case "KIN_LIN_1_Uppercase":
			// The count is 26 letters A to Z plus ELUNN, ELUCH and ELULL, giving 29 answers under
			// CAC_WULM. The letter entry UAC_ELUL and the trailing UAC_ELULL are different names.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WULM", new List<CardHeader>
				{
					new CardHeader("UAC_ELUA"),
					new CardHeader("UAC_ELUB"),
					new CardHeader("UAC_ELUC"),
					new CardHeader("UAC_ELUD"),
					new CardHeader("UAC_ELUE"),
					new CardHeader("UAC_ELUF"),
					new CardHeader("UAC_ELUG"),
					new CardHeader("UAC_ELUH"),
					new CardHeader("UAC_ELUI"),
					new CardHeader("UAC_ELUJ"),
					new CardHeader("UAC_ELUK"),
					new CardHeader("UAC_ELUL"),
					new CardHeader("UAC_ELUM"),
					new CardHeader("UAC_ELUN"),
					new CardHeader("UAC_ELUO"),
					new CardHeader("UAC_ELUP"),
					new CardHeader("UAC_ELUQ"),
					new CardHeader("UAC_ELUR"),
					new CardHeader("UAC_ELUS"),
					new CardHeader("UAC_ELUT"),
					new CardHeader("UAC_ELUU"),
					new CardHeader("UAC_ELUV"),
					new CardHeader("UAC_ELUW"),
					new CardHeader("UAC_ELUX"),
					new CardHeader("UAC_ELUY"),
					new CardHeader("UAC_ELUZ"),
					new CardHeader("UAC_ELUNN", 0),
					new CardHeader("UAC_ELUCH", 0),
					new CardHeader("UAC_ELULL", 0)
				}, editAnswer: true)
			});
		// The 29 entries line up one for one with the uppercase list. The stem UAC_ELL replaces
		// UAC_ELU, the main card is CAC_WLLM, and the three trailing entries keep the order NN,
		// CH, LL.
		case "KIN_LIN_2_Lowercase":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WLLM", new List<CardHeader>
				{
					new CardHeader("UAC_ELLA"),
					new CardHeader("UAC_ELLB"),
					new CardHeader("UAC_ELLC"),
					new CardHeader("UAC_ELLD"),
					new CardHeader("UAC_ELLE"),
					new CardHeader("UAC_ELLF"),
					new CardHeader("UAC_ELLG"),
					new CardHeader("UAC_ELLH"),
					new CardHeader("UAC_ELLI"),
					new CardHeader("UAC_ELLJ"),
					new CardHeader("UAC_ELLK"),
					new CardHeader("UAC_ELLL"),
					new CardHeader("UAC_ELLM"),
					new CardHeader("UAC_ELLN"),
					new CardHeader("UAC_ELLO"),
					new CardHeader("UAC_ELLP"),
					new CardHeader("UAC_ELLQ"),
					new CardHeader("UAC_ELLR"),
					new CardHeader("UAC_ELLS"),
					new CardHeader("UAC_ELLT"),
					new CardHeader("UAC_ELLU"),
					new CardHeader("UAC_ELLV"),
					new CardHeader("UAC_ELLW"),
					new CardHeader("UAC_ELLX"),
					new CardHeader("UAC_ELLY"),
					new CardHeader("UAC_ELLZ"),
					new CardHeader("UAC_ELLNN", 0),
					new CardHeader("UAC_ELLCH", 0),
					new CardHeader("UAC_ELLLL", 0)
				}, editAnswer: true)
			});
		// The answer cards here are numbered 0 to 20, giving 21 entries.
		case "KIN_MAT_1_Numbers":
			// CAC_WNTT holds UAC_WNT0 first. That zero entry is an ordinary card built with the
			// one-argument constructor, unlike the entries elsewhere that pass 0 as a second
			// argument.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WNTT", new List<CardHeader>
				{
					new CardHeader("UAC_WNT0"),
					new CardHeader("UAC_WNT1"),
					new CardHeader("UAC_WNT2"),
					new CardHeader("UAC_WNT3"),
					new CardHeader("UAC_WNT4"),
					new CardHeader("UAC_WNT5"),
					new CardHeader("UAC_WNT6"),
					new CardHeader("UAC_WNT7"),
					new CardHeader("UAC_WNT8"),
					new CardHeader("UAC_WNT9"),
					new CardHeader("UAC_WNT10"),
					new CardHeader("UAC_WNT11"),
					new CardHeader("UAC_WNT12"),
					new CardHeader("UAC_WNT13"),
					new CardHeader("UAC_WNT14"),
					new CardHeader("UAC_WNT15"),
					new CardHeader("UAC_WNT16"),
					new CardHeader("UAC_WNT17"),
					new CardHeader("UAC_WNT18"),
					new CardHeader("UAC_WNT19"),
					new CardHeader("UAC_WNT20")
				}, editAnswer: true)
			});
		// Twenty answers, UAC_DFG1 to UAC_DFG20. Unlike the numbers list above, this list has no 0
		// entry, and the main stem DTGF differs from the answer stem DFG.
		case "KIN_MAT_2_Shapes":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DTGF", new List<CardHeader>
				{
					new CardHeader("UAC_DFG1"),
					new CardHeader("UAC_DFG2"),
					new CardHeader("UAC_DFG3"),
					new CardHeader("UAC_DFG4"),
					new CardHeader("UAC_DFG5"),
					new CardHeader("UAC_DFG6"),
					new CardHeader("UAC_DFG7"),
					new CardHeader("UAC_DFG8"),
					new CardHeader("UAC_DFG9"),
					new CardHeader("UAC_DFG10"),
					new CardHeader("UAC_DFG11"),
					new CardHeader("UAC_DFG12"),
					new CardHeader("UAC_DFG13"),
					new CardHeader("UAC_DFG14"),
					new CardHeader("UAC_DFG15"),
					new CardHeader("UAC_DFG16"),
					new CardHeader("UAC_DFG17"),
					new CardHeader("UAC_DFG18"),
					new CardHeader("UAC_DFG19"),
					new CardHeader("UAC_DFG20")
				}, editAnswer: true)
			});
		// 27 answers under CAC_RLCU: RLCUA to RLCUZ, followed by RLCUNN with the extra 0 argument.
		case "KIN_LIN_Cursive_Letters_Uppercase":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLCU", new List<CardHeader>
				{
					new CardHeader("UAC_RLCUA"),
					new CardHeader("UAC_RLCUB"),
					new CardHeader("UAC_RLCUC"),
					new CardHeader("UAC_RLCUD"),
					new CardHeader("UAC_RLCUE"),
					new CardHeader("UAC_RLCUF"),
					new CardHeader("UAC_RLCUG"),
					new CardHeader("UAC_RLCUH"),
					new CardHeader("UAC_RLCUI"),
					new CardHeader("UAC_RLCUJ"),
					new CardHeader("UAC_RLCUK"),
					new CardHeader("UAC_RLCUL"),
					new CardHeader("UAC_RLCUM"),
					new CardHeader("UAC_RLCUN"),
					new CardHeader("UAC_RLCUO"),
					new CardHeader("UAC_RLCUP"),
					new CardHeader("UAC_RLCUQ"),
					new CardHeader("UAC_RLCUR"),
					new CardHeader("UAC_RLCUS"),
					new CardHeader("UAC_RLCUT"),
					new CardHeader("UAC_RLCUU"),
					new CardHeader("UAC_RLCUV"),
					new CardHeader("UAC_RLCUW"),
					new CardHeader("UAC_RLCUX"),
					new CardHeader("UAC_RLCUY"),
					new CardHeader("UAC_RLCUZ"),
					new CardHeader("UAC_RLCUNN", 0)
				}, editAnswer: true)
			});
		// Lowercase counterpart of the previous case, with the stem RLCL in place of RLCU and the
		// same 27-entry layout.
		case "KIN_LIN_Cursive_Letters_Lowercase":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLCL", new List<CardHeader>
				{
					new CardHeader("UAC_RLCLA"),
					new CardHeader("UAC_RLCLB"),
					new CardHeader("UAC_RLCLC"),
					new CardHeader("UAC_RLCLD"),
					new CardHeader("UAC_RLCLE"),
					new CardHeader("UAC_RLCLF"),
					new CardHeader("UAC_RLCLG"),
					new CardHeader("UAC_RLCLH"),
					new CardHeader("UAC_RLCLI"),
					new CardHeader("UAC_RLCLJ"),
					new CardHeader("UAC_RLCLK"),
					new CardHeader("UAC_RLCLL"),
					new CardHeader("UAC_RLCLM"),
					new CardHeader("UAC_RLCLN"),
					new CardHeader("UAC_RLCLO"),
					new CardHeader("UAC_RLCLP"),
					new CardHeader("UAC_RLCLQ"),
					new CardHeader("UAC_RLCLR"),
					new CardHeader("UAC_RLCLS"),
					new CardHeader("UAC_RLCLT"),
					new CardHeader("UAC_RLCLU"),
					new CardHeader("UAC_RLCLV"),
					new CardHeader("UAC_RLCLW"),
					new CardHeader("UAC_RLCLX"),
					new CardHeader("UAC_RLCLY"),
					new CardHeader("UAC_RLCLZ"),
					new CardHeader("UAC_RLCLNN", 0)
				}, editAnswer: true)
			});
		// The braces give the local array obj a scope of its own. Without them, obj would share
		// the switch block's declaration space with every other case.
		case "VIS_NAT_1_Draw":
		{
			// Unlike every other case, this one returns five top-level headers instead of one, so
			// callers must not assume the list has a single element. Element 0 is the root;
			// elements 1 to 4 are the cards it names.
			CardHeader[] obj = new CardHeader[5];
			// The root lists its children by name as plain strings, not as nested headers. Each
			// string must exactly match the name of a header built below ("CAC_ITCP", "CAC_ITCS",
			// "UAC_IAC_BROWN", "UAC_IAC_BLACK"). Renaming one side without the other breaks the
			// link between them.
			obj[0] = new CardHeader("CAC_CCIO", new List<string> { "CAC_ITCP", "CAC_ITCS", "UAC_IAC_BROWN", "UAC_IAC_BLACK" }, editAnswer: true);
			// Unlike the root, this header and the next one are built without editAnswer: true.
			// They hold nested answer cards, like the root entries of the other challenges.
			obj[1] = new CardHeader("CAC_ITCP", new List<CardHeader>
			{
				new CardHeader("UAC_IAC_YELLOW"),
				new CardHeader("UAC_IAC_BLUE"),
				new CardHeader("UAC_IAC_RED")
			});
			// Second group of three colour answers. Its name CAC_ITCS is the second string in the
			// root's list, which matches the order of obj[1] and obj[2].
			obj[2] = new CardHeader("CAC_ITCS", new List<CardHeader>
			{
				new CardHeader("UAC_IAC_ORANGE"),
				new CardHeader("UAC_IAC_GREEN"),
				new CardHeader("UAC_IAC_PURPLE")
			});
			// These two colour cards are leaves and appear both as top-level entries and in the
			// root's string list above.
			obj[3] = new CardHeader("UAC_IAC_BROWN");
			// obj[4] is the last slot. The array length of 5 set above must grow if another
			// top-level header is added, or the assignment throws IndexOutOfRangeException.
			obj[4] = new CardHeader("UAC_IAC_BLACK");
			// The List takes the array's elements in index order. Callers see the root first, then
			// CAC_ITCS's sibling CAC_ITCP, then CAC_ITCS, BROWN and BLACK.
			return new List<CardHeader>(obj);
		}
		case "VIS_KIN_1_Master_Pieces":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PMCP", new List<CardHeader> { new CardHeader("UAC_PMCP") }, editAnswer: true)
			});
		case "VIS_KIN_Identify_Patterns_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCVPR", new List<CardHeader> { new CardHeader("UAC_RCVPR") }, editAnswer: true)
			});
		// Four answers whose stems, RENP, TCLT, PPCA and RTBS, share nothing with the main
		// CAC_CAIGC. Each name has to be checked on its own when editing.
		case "INTRA_LIN_1_Emotions":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CAIGC", new List<CardHeader>
				{
					new CardHeader("UAC_RENP"),
					new CardHeader("UAC_TCLT"),
					new CardHeader("UAC_PPCA"),
					new CardHeader("UAC_RTBS")
				}, editAnswer: true)
			});
		// Six answers, each the main stem CMEG plus a suffix: F, T, TE, S, I, A. UAC_CMEGT and
		// UAC_CMEGTE are separate entries.
		case "INTRA_VIS_1_Creation_Emotions":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CMEG", new List<CardHeader>
				{
					new CardHeader("UAC_CMEGF"),
					new CardHeader("UAC_CMEGT"),
					new CardHeader("UAC_CMEGTE"),
					new CardHeader("UAC_CMEGS"),
					new CardHeader("UAC_CMEGI"),
					new CardHeader("UAC_CMEGA")
				}, editAnswer: true)
			});
		// Two answers, UAC_CENS then UAC_CEPS.
		case "INTRA_VIS_Emotion_Machine_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CENP", new List<CardHeader>
				{
					new CardHeader("UAC_CENS"),
					new CardHeader("UAC_CEPS")
				}, editAnswer: true)
			});
		// Seven answers under CAC_CIIRD, each with its own unrelated four-letter stem. Their order
		// here is the order of the returned inner list.
		case "INTER_LIN_1_Magic_Words":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CIIRD", new List<CardHeader>
				{
					new CardHeader("UAC_RCCE"),
					new CardHeader("UAC_RSAO"),
					new CardHeader("UAC_RFPF"),
					new CardHeader("UAC_ABDC"),
					new CardHeader("UAC_ABNC"),
					new CardHeader("UAC_CCCO"),
					new CardHeader("UAC_CNCD")
				}, editAnswer: true)
			});
		// Two answers, UAC_RPES then UAC_RPIS.
		case "INTER_LIN_1_Inclusion_Values":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RPIE", new List<CardHeader>
				{
					new CardHeader("UAC_RPES"),
					new CardHeader("UAC_RPIS")
				}, editAnswer: true)
			});
		// Two answers under CAC_IPPNRL. Each answer name is the main stem with one letter removed:
		// IPPRL and IPNRL.
		case "INTER_KIN_Lead_Flock_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IPPNRL", new List<CardHeader>
				{
					new CardHeader("UAC_IPPRL"),
					new CardHeader("UAC_IPNRL")
				}, editAnswer: true)
			});
		// Six numbered answers, UAC_PT1 to UAC_PT6, under CAC_PTA.
		case "KIN_VIS_Pattern_Trace_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PTA", new List<CardHeader>
				{
					new CardHeader("UAC_PT1"),
					new CardHeader("UAC_PT2"),
					new CardHeader("UAC_PT3"),
					new CardHeader("UAC_PT4"),
					new CardHeader("UAC_PT5"),
					new CardHeader("UAC_PT6")
				}, editAnswer: true)
			});
		// From here most LIN_ cases return one main card and one answer card with the same stem.
		// The notes below flag the pairs whose two names do not match that way.
		case "LIN_MAT_Count_Syllables_Filling_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CSF1", new List<CardHeader> { new CardHeader("UAC_CSF1") }, editAnswer: true)
			});
		case "LIN_VIS_Coloring_Syllables_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SOSC1", new List<CardHeader> { new CardHeader("UAC_SOSC1") }, editAnswer: true)
			});
		// Count_Syllables levels 1, 2 and 3 use RSDIM1, RSDIM2 and RSDIM3. Level 3 appears further
		// down, not next to these two.
		case "LIN_MAT_Count_Syllables_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSDIM1", new List<CardHeader> { new CardHeader("UAC_RSDIM1") }, editAnswer: true)
			});
		case "LIN_MAT_Count_Syllables_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSDIM2", new List<CardHeader> { new CardHeader("UAC_RSDIM2") }, editAnswer: true)
			});
		// Initial_Syllable level 2, RSIPC2, appears later in the switch. A case's position in the
		// switch does not affect which name it matches.
		case "LIN_VIS_Initial_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSIPC1", new List<CardHeader> { new CardHeader("UAC_RSIPC1") }, editAnswer: true)
			});
		case "LIN_VIS_Final_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSFP1", new List<CardHeader> { new CardHeader("UAC_RSFP1") }, editAnswer: true)
			});
		case "LIN_VIS_Medial_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSMP1", new List<CardHeader> { new CardHeader("UAC_RSMP1") }, editAnswer: true)
			});
		// The challenge name is matched with the spelling Sylabic as written. Level 2, further
		// down, uses ASFNP2.
		case "LIN_VIS_Manipulation_Sylabic_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ASFNP1", new List<CardHeader> { new CardHeader("UAC_ASFNP1") }, editAnswer: true)
			});
		case "LIN_KIN_Vocal_Initial_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RVIP1", new List<CardHeader> { new CardHeader("UAC_RVIP1") }, editAnswer: true)
			});
		case "LIN_VIS_Vowel_Initial_Relation_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RIVP1", new List<CardHeader> { new CardHeader("UAC_RIVP1") }, editAnswer: true)
			});
		// The main card here is CAC_RVFP1. The Vowel_Sequence_Cards_1 case below uses CAC_RVFP
		// without the digit, so the two main names differ by one character.
		case "LIN_VIS_Vowel_Final_Relation_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RVFP1", new List<CardHeader> { new CardHeader("UAC_RVFP1") }, editAnswer: true)
			});
		case "LIN_VIS_Vowel_Sequence_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSVSV1", new List<CardHeader> { new CardHeader("UAC_RSVSV1") }, editAnswer: true)
			});
		case "LIN_VIS_Vowel_Sequence_Cards_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RVFP", new List<CardHeader> { new CardHeader("UAC_RVFP") }, editAnswer: true)
			});
		// The answer UAC_RSICP does not end in the digit of the main CAC_RSIC1, so the two names
		// cannot be paired by swapping the prefix.
		case "LIN_VIS_Coloring_Consonantal_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSIC1", new List<CardHeader> { new CardHeader("UAC_RSICP") }, editAnswer: true)
			});
		// Count_Syllables_Filling levels use CSF1 to CSF4, and levels 1, 2, 3 and 4 each sit in a
		// different place in the switch.
		case "LIN_MAT_Count_Syllables_Filling_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CSF2", new List<CardHeader> { new CardHeader("UAC_CSF2") }, editAnswer: true)
			});
		case "LIN_MAT_Syllable_Kitchen_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ICSPS", new List<CardHeader> { new CardHeader("UAC_ICSPS") }, editAnswer: true)
			});
		case "LIN_MAT_Count_Syllables_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSDIM3", new List<CardHeader> { new CardHeader("UAC_RSDIM3") }, editAnswer: true)
			});
		// Coloring_Syllables levels 1 to 4 use SOSC1 to SOSC4.
		case "LIN_VIS_Coloring_Syllables_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SOSC2", new List<CardHeader> { new CardHeader("UAC_SOSC2") }, editAnswer: true)
			});
		case "LIN_VIS_Initial_Syllable_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSIPC2", new List<CardHeader> { new CardHeader("UAC_RSIPC2") }, editAnswer: true)
			});
		// The answer UAC_RSFJTS has no stem in common with the main CAC_RCSFP1. Level 2 of this
		// challenge, further down, pairs CAC_RCSFP2 with a matching UAC_RCSFP2.
		case "LIN_VIS_Capture_Final_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCSFP1", new List<CardHeader> { new CardHeader("UAC_RSFJTS") }, editAnswer: true)
			});
		case "LIN_VIS_Medial_Syllable_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSMP2", new List<CardHeader> { new CardHeader("UAC_RSMP2") }, editAnswer: true)
			});
		// Objects_Syllables levels 1 to 3 use RSMSP1 to RSMSP3.
		case "LIN_VIS_Objects_Syllables_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSMSP1", new List<CardHeader> { new CardHeader("UAC_RSMSP1") }, editAnswer: true)
			});
		case "LIN_VIS_Objects_Syllables_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSMSP2", new List<CardHeader> { new CardHeader("UAC_RSMSP2") }, editAnswer: true)
			});
		case "LIN_KIN_Vocal_Initial_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RVIP2", new List<CardHeader> { new CardHeader("UAC_RVIP2") }, editAnswer: true)
			});
		case "LIN_VIS_Vowel_Initial_Relation_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RIVP2", new List<CardHeader> { new CardHeader("UAC_RIVP2") }, editAnswer: true)
			});
		// The answer UAC_RSVFV is the main stem RSVF with a V added.
		case "LIN_VIS_Coloring_Final_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSVF", new List<CardHeader> { new CardHeader("UAC_RSVFV") }, editAnswer: true)
			});
		// Vowel_Sequence_Cards_2 uses RSVP1 and Vowel_Sequence_Cards_3 uses RSVP2. The digit in
		// each card name is one lower than the digit in its challenge name.
		case "LIN_VIS_Vowel_Sequence_Cards_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSVP1", new List<CardHeader> { new CardHeader("UAC_RSVP1") }, editAnswer: true)
			});
		// Six answers under CAC_RCIP1, each the stem RCIP plus a single letter, in the order F, C,
		// G, B, R, V. The main card's digit 1 does not appear in the answer names.
		case "LIN_VIS_Grid_Initial_Consonantal_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCIP1", new List<CardHeader>
				{
					new CardHeader("UAC_RCIPF"),
					new CardHeader("UAC_RCIPC"),
					new CardHeader("UAC_RCIPG"),
					new CardHeader("UAC_RCIPB"),
					new CardHeader("UAC_RCIPR"),
					new CardHeader("UAC_RCIPV")
				}, editAnswer: true)
			});
		// Three answers: RCFP plus N, L and S.
		case "LIN_VIS_Grid_Final_Consonantal_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCFP1", new List<CardHeader>
				{
					new CardHeader("UAC_RCFPN"),
					new CardHeader("UAC_RCFPL"),
					new CardHeader("UAC_RCFPS")
				}, editAnswer: true)
			});
		// Two answers: RCMP plus P and M. The Consonant_Sequence_Cards_2 case further down uses
		// CAC_RCMP and UAC_RCMP, which are prefixes of these names.
		case "LIN_VIS_Grid_Medial_Consonantal_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCMP1", new List<CardHeader>
				{
					new CardHeader("UAC_RCMPP"),
					new CardHeader("UAC_RCMPM")
				}, editAnswer: true)
			});
		// Phonemic_Integration levels 1 and 2 use IFSC1 and IFSC2.
		case "LIN_VIS_Phonemic_Integration_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IFSC1", new List<CardHeader> { new CardHeader("UAC_IFSC1") }, editAnswer: true)
			});
		case "LIN_VIS_Coloring_Syllables_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SOSC3", new List<CardHeader> { new CardHeader("UAC_SOSC3") }, editAnswer: true)
			});
		// The main card is CAC_RSIP and the answer is UAC_RSIPV. The challenge name is matched
		// with the spelling Memorice as written.
		case "LIN_VIS_Memorice_Initial_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSIP", new List<CardHeader> { new CardHeader("UAC_RSIPV") }, editAnswer: true)
			});
		case "LIN_VIS_Form_New_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FNPSI1", new List<CardHeader> { new CardHeader("UAC_FNPSI1") }, editAnswer: true)
			});
		case "LIN_VIS_Same_Final_Syllable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RPTMS1", new List<CardHeader> { new CardHeader("UAC_RPTMS1") }, editAnswer: true)
			});
		// CAC_RSMP here has no digit. The Medial_Syllable cases use RSMP1 and RSMP2, so these
		// three main names are all different.
		case "LIN_VIS_Syllable_Medial_Relation_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSMP", new List<CardHeader> { new CardHeader("UAC_RSMP") }, editAnswer: true)
			});
		case "LIN_VIS_Objects_Syllables_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSMSP3", new List<CardHeader> { new CardHeader("UAC_RSMSP3") }, editAnswer: true)
			});
		case "LIN_VIS_Manipulation_Sylabic_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ASFNP2", new List<CardHeader> { new CardHeader("UAC_ASFNP2") }, editAnswer: true)
			});
		// Unlike level 1, this level's answer name mirrors its main name.
		case "LIN_VIS_Capture_Final_Syllable_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCSFP2", new List<CardHeader> { new CardHeader("UAC_RCSFP2") }, editAnswer: true)
			});
		case "LIN_VIS_Vocal_Medial_Final_Filling_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CPISV1", new List<CardHeader> { new CardHeader("UAC_CPISV1") }, editAnswer: true)
			});
		case "LIN_VIS_Vowel_Sequence_Cards_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSVP2", new List<CardHeader> { new CardHeader("UAC_RSVP2") }, editAnswer: true)
			});
		case "LIN_VIS_Sound_Consonantal_Cards_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ICSSP1", new List<CardHeader> { new CardHeader("UAC_ICSSP1") }, editAnswer: true)
			});
		// The pair CAC_RSICM and UAC_RSICM is distinct from the RSIC1 and RSICP names of
		// Coloring_Consonantal_1.
		case "LIN_VIS_Consonant_Sequence_Cards_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSICM", new List<CardHeader> { new CardHeader("UAC_RSICM") }, editAnswer: true)
			});
		case "LIN_VIS_Initial_Consonant_Timer_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_LISICP1", new List<CardHeader> { new CardHeader("UAC_LISICP1") }, editAnswer: true)
			});
		case "LIN_VIS_Final_Consonant_Sound_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_LISFCR", new List<CardHeader> { new CardHeader("UAC_LISFCR") }, editAnswer: true)
			});
		case "LIN_VIS_Consonant_Sequence_Cards_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCMP", new List<CardHeader> { new CardHeader("UAC_RCMP") }, editAnswer: true)
			});
		// Phonemic_Synthesis_1 uses ASNP and Phonemic_Synthesis_Cards_1 uses ACFNP, so these two
		// similar challenge names map to different cards.
		case "LIN_VIS_Phonemic_Synthesis_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ASNP", new List<CardHeader> { new CardHeader("UAC_ASNP") }, editAnswer: true)
			});
		case "LIN_VIS_Manipulation_Integration_Syllabic_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ISIPNS1", new List<CardHeader> { new CardHeader("UAC_ISIPNS1") }, editAnswer: true)
			});
		case "LIN_VIS_Phonemic_Analysis_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PAPNS1", new List<CardHeader> { new CardHeader("UAC_PAPNS1") }, editAnswer: true)
			});
		case "LIN_VIS_Phonemic_Synthesis_Cards_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ACFNP", new List<CardHeader> { new CardHeader("UAC_ACFNP") }, editAnswer: true)
			});
		case "LIN_VIS_Phonemic_Integration_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IFSC2", new List<CardHeader> { new CardHeader("UAC_IFSC2") }, editAnswer: true)
			});
		case "LIN_VIS_Integration_Syllables_Space_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FPNP", new List<CardHeader> { new CardHeader("UAC_FPNP") }, editAnswer: true)
			});
		// The answer UAC_CCPPS adds a C in front of the main stem CPPS.
		case "LIN_VIS_Build_Words_Syllables_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CPPS", new List<CardHeader> { new CardHeader("UAC_CCPPS") }, editAnswer: true)
			});
		// Information_Integration_Cards_1 uses IICF1. The FSC_MX variant near the end of the
		// switch uses IICF2.
		case "LIN_VIS_Information_Integration_Cards_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IICF1", new List<CardHeader> { new CardHeader("UAC_IICF1") }, editAnswer: true)
			});
		// The answer UAC_RCVPRV has UAC_RCVPR, from VIS_KIN_Identify_Patterns_1, as its prefix.
		// The two are separate cards.
		case "VIS_KIN_Identify_Volumes_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCVPRV", new List<CardHeader> { new CardHeader("UAC_RCVPRV") }, editAnswer: true)
			});
		case "VIS_NAT_3D_Coloring_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CE3DO", new List<CardHeader> { new CardHeader("UAC_CE3DO") }, editAnswer: true)
			});
		// The name PMCPA extends the PMCP stem of VIS_KIN_1_Master_Pieces with an A.
		case "VIS_KIN_Master_Pieces_Calbenix_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PMCPA", new List<CardHeader> { new CardHeader("UAC_PMCPA") }, editAnswer: true)
			});
		// The three Stickers_Histories levels use PMSH, STIDP and STIDG. Their main stems are not
		// numbered by level.
		case "VIS_NAT_Stickers_Histories_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_PMSH", new List<CardHeader> { new CardHeader("UAC_PMSH") }, editAnswer: true)
			});
		case "VIS_MAT_Step_Drawing_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SSDRA", new List<CardHeader> { new CardHeader("UAC_SSDRA") }, editAnswer: true)
			});
		// Color_Mixer levels 1 and 2 use CMIX1 and CMIX2.
		case "VIS_MAT_Color_Mixer_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CMIX1", new List<CardHeader> { new CardHeader("UAC_CMIX1") }, editAnswer: true)
			});
		case "VIS_MAT_Color_Mixer_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CMIX2", new List<CardHeader> { new CardHeader("UAC_CMIX2") }, editAnswer: true)
			});
		case "KIN_VIS_Modeling_Clay_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_MCLAY", new List<CardHeader> { new CardHeader("UAC_MCLAY") }, editAnswer: true)
			});
		case "VIS_KIN_Chromatic_Circle_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CHCIRC", new List<CardHeader> { new CardHeader("UAC_CHCIRC") }, editAnswer: true)
			});
		case "VIS_NAT_Stickers_Histories_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_STIDP", new List<CardHeader> { new CardHeader("UAC_STIDP") }, editAnswer: true)
			});
		case "VIS_NAT_Stickers_Histories_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_STIDG", new List<CardHeader> { new CardHeader("UAC_STIDG") }, editAnswer: true)
			});
		// Runner_Pets levels 1 and 2 use RUNP and RUNG. Several cases below follow the same
		// pairing of P for level 1 and G for level 2.
		case "KIN_VIS_Runner_Pets_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RUNP", new List<CardHeader> { new CardHeader("UAC_RUNP") }, editAnswer: true)
			});
		case "KIN_VIS_Runner_Pets_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RUNG", new List<CardHeader> { new CardHeader("UAC_RUNG") }, editAnswer: true)
			});
		case "VIS_KIN_Order_Size_Dogs_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ORDSD", new List<CardHeader> { new CardHeader("UAC_ORDSD") }, editAnswer: true)
			});
		// Feed_Pet levels use digits, CIDAM1 and CIDAM2, rather than the P and G endings.
		case "VIS_NAT_Feed_Pet_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CIDAM1", new List<CardHeader> { new CardHeader("UAC_CIDAM1") }, editAnswer: true)
			});
		case "VIS_NAT_Feed_Pet_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CIDAM2", new List<CardHeader> { new CardHeader("UAC_CIDAM2") }, editAnswer: true)
			});
		// Seven answers, each ending in P. The level 2 case below has the same seven stems ending
		// in G, in the same order.
		case "INTER_VIS_Home_Care_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_HCAREP", new List<CardHeader>
				{
					new CardHeader("UAC_SVEGMP"),
					new CardHeader("UAC_CIAHMP"),
					new CardHeader("UAC_CIDBMP"),
					new CardHeader("UAC_CISAMP"),
					new CardHeader("UAC_CICPMP"),
					new CardHeader("UAC_CIPRAP"),
					new CardHeader("UAC_CICPBP")
				}, editAnswer: true)
			});
		// Keep these seven stems in step with the level 1 list when editing either one.
		case "INTER_VIS_Home_Care_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_HCAREG", new List<CardHeader>
				{
					new CardHeader("UAC_SVEGMG"),
					new CardHeader("UAC_CIAHMG"),
					new CardHeader("UAC_CIDBMG"),
					new CardHeader("UAC_CISAMG"),
					new CardHeader("UAC_CICPMG"),
					new CardHeader("UAC_CIPRAG"),
					new CardHeader("UAC_CICPBG")
				}, editAnswer: true)
			});
		// Five answers under CAC_HOSHO1, with unrelated four-letter names.
		case "INTER_NAT_Home_Shower_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_HOSHO1", new List<CardHeader>
				{
					new CardHeader("UAC_ALLA"),
					new CardHeader("UAC_AESB"),
					new CardHeader("UAC_LEPE"),
					new CardHeader("UAC_SELP"),
					new CardHeader("UAC_PPLM")
				}, editAnswer: true)
			});
		case "VIS_NAT_Pet_Take_Care_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CPCICP", new List<CardHeader> { new CardHeader("UAC_CPCICP") }, editAnswer: true)
			});
		case "VIS_NAT_Pet_Take_Care_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CPCICG", new List<CardHeader> { new CardHeader("UAC_CPCICG") }, editAnswer: true)
			});
		case "VIS_NAT_Home_Adopt_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_HOADOP1", new List<CardHeader> { new CardHeader("UAC_HOADOP1") }, editAnswer: true)
			});
		// Ten answers: the uppercase vowels first, as RSLVU plus A, E, I, O, U, then the lowercase
		// ones, as RSLVL plus the same vowels.
		case "KIN_LIN_Script_Letters_Pair_Vocals":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLSPV", new List<CardHeader>
				{
					new CardHeader("UAC_RSLVUA"),
					new CardHeader("UAC_RSLVUE"),
					new CardHeader("UAC_RSLVUI"),
					new CardHeader("UAC_RSLVUO"),
					new CardHeader("UAC_RSLVUU"),
					new CardHeader("UAC_RSLVLA"),
					new CardHeader("UAC_RSLVLE"),
					new CardHeader("UAC_RSLVLI"),
					new CardHeader("UAC_RSLVLO"),
					new CardHeader("UAC_RSLVLU")
				}, editAnswer: true)
			});
		// Eight answers: four with RSLCU3 and four with RSLCL3, each group ending in M, P, N, V.
		case "KIN_LIN_Cursive_Letters_Pair_TLN3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLSPCU3", new List<CardHeader>
				{
					new CardHeader("UAC_RSLCU3M"),
					new CardHeader("UAC_RSLCU3P"),
					new CardHeader("UAC_RSLCU3N"),
					new CardHeader("UAC_RSLCU3V"),
					new CardHeader("UAC_RSLCL3M"),
					new CardHeader("UAC_RSLCL3P"),
					new CardHeader("UAC_RSLCL3N"),
					new CardHeader("UAC_RSLCL3V")
				}, editAnswer: true)
			});
		// Same eight-entry layout as the previous case, with an extra N after the 3 in every
		// answer stem, for example UAC_RSLCU3NM.
		case "KIN_LIN_Script_Letters_Pair_Consonants_TLN3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLSPCN3", new List<CardHeader>
				{
					new CardHeader("UAC_RSLCU3NM"),
					new CardHeader("UAC_RSLCU3NP"),
					new CardHeader("UAC_RSLCU3NN"),
					new CardHeader("UAC_RSLCU3NV"),
					new CardHeader("UAC_RSLCL3NM"),
					new CardHeader("UAC_RSLCL3NP"),
					new CardHeader("UAC_RSLCL3NN"),
					new CardHeader("UAC_RSLCL3NV")
				}, editAnswer: true)
			});
		// The answer cards here carry the suffixes 90 to 99, giving 10 entries.
		case "KIN_MAT_2_Numbers":
			// The names put an underscore before the number, as in UAC_WNT2_90, so they cannot
			// collide with UAC_WNT2 from the first numbers list.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WNTT2", new List<CardHeader>
				{
					new CardHeader("UAC_WNT2_90"),
					new CardHeader("UAC_WNT2_91"),
					new CardHeader("UAC_WNT2_92"),
					new CardHeader("UAC_WNT2_93"),
					new CardHeader("UAC_WNT2_94"),
					new CardHeader("UAC_WNT2_95"),
					new CardHeader("UAC_WNT2_96"),
					new CardHeader("UAC_WNT2_97"),
					new CardHeader("UAC_WNT2_98"),
					new CardHeader("UAC_WNT2_99")
				}, editAnswer: true)
			});
		// Uppercase entries come first, then lowercase. Each half ends with an entry that passes
		// the extra 0 argument.
		case "KIN_LIN_Script_Letters_Pair_Consonants":
			// Each half holds 21 letters, leaving out A, E, I, O and U, plus the 0-argument entry,
			// for 44 answers in all.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLSPC", new List<CardHeader>
				{
					new CardHeader("UAC_RSLCUB"),
					new CardHeader("UAC_RSLCUC"),
					new CardHeader("UAC_RSLCUD"),
					new CardHeader("UAC_RSLCUF"),
					new CardHeader("UAC_RSLCUG"),
					new CardHeader("UAC_RSLCUH"),
					new CardHeader("UAC_RSLCUJ"),
					new CardHeader("UAC_RSLCUK"),
					new CardHeader("UAC_RSLCUL"),
					new CardHeader("UAC_RSLCUM"),
					new CardHeader("UAC_RSLCUN"),
					new CardHeader("UAC_RSLCUP"),
					new CardHeader("UAC_RSLCUQ"),
					new CardHeader("UAC_RSLCUR"),
					new CardHeader("UAC_RSLCUS"),
					new CardHeader("UAC_RSLCUT"),
					new CardHeader("UAC_RSLCUV"),
					new CardHeader("UAC_RSLCUW"),
					new CardHeader("UAC_RSLCUX"),
					new CardHeader("UAC_RSLCUY"),
					new CardHeader("UAC_RSLCUZ"),
					new CardHeader("UAC_RSLCUNN", 0),
					new CardHeader("UAC_RSLCLB"),
					new CardHeader("UAC_RSLCLC"),
					new CardHeader("UAC_RSLCLD"),
					new CardHeader("UAC_RSLCLF"),
					new CardHeader("UAC_RSLCLG"),
					new CardHeader("UAC_RSLCLH"),
					new CardHeader("UAC_RSLCLJ"),
					new CardHeader("UAC_RSLCLK"),
					new CardHeader("UAC_RSLCLL"),
					new CardHeader("UAC_RSLCLM"),
					new CardHeader("UAC_RSLCLN"),
					new CardHeader("UAC_RSLCLP"),
					new CardHeader("UAC_RSLCLQ"),
					new CardHeader("UAC_RSLCLR"),
					new CardHeader("UAC_RSLCLS"),
					new CardHeader("UAC_RSLCLT"),
					new CardHeader("UAC_RSLCLV"),
					new CardHeader("UAC_RSLCLW"),
					new CardHeader("UAC_RSLCLX"),
					new CardHeader("UAC_RSLCLY"),
					new CardHeader("UAC_RSLCLZ"),
					new CardHeader("UAC_RSLCLNN", 0)
				}, editAnswer: true)
			});
		// The order here is not alphabetical. Uppercase entries come first, then lowercase, and
		// the third entry of each half passes the extra 0 argument.
		case "KIN_LIN_Script_Letters_Pair_Consonants_2":
			// 18 answers, nine per half. Each half uses the letters Z, LL, NN, V, CH, K, Y, X, W
			// in that order.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLSPC2", new List<CardHeader>
				{
					new CardHeader("UAC_RSLCU2Z"),
					new CardHeader("UAC_RSLCU2LL"),
					new CardHeader("UAC_RSLCU2NN", 0),
					new CardHeader("UAC_RSLCU2V"),
					new CardHeader("UAC_RSLCU2CH"),
					new CardHeader("UAC_RSLCU2K"),
					new CardHeader("UAC_RSLCU2Y"),
					new CardHeader("UAC_RSLCU2X"),
					new CardHeader("UAC_RSLCU2W"),
					new CardHeader("UAC_RSLCL2Z"),
					new CardHeader("UAC_RSLCL2LL"),
					new CardHeader("UAC_RSLCL2NN", 0),
					new CardHeader("UAC_RSLCL2V"),
					new CardHeader("UAC_RSLCL2CH"),
					new CardHeader("UAC_RSLCL2K"),
					new CardHeader("UAC_RSLCL2Y"),
					new CardHeader("UAC_RSLCL2X"),
					new CardHeader("UAC_RSLCL2W")
				}, editAnswer: true)
			});
		// Ten answers laid out like the script-letter vowel case, with the stem RRLV in place of
		// RSLV.
		case "KIN_LIN_Cursive_Letters_Pair_Vocals":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLCPV", new List<CardHeader>
				{
					new CardHeader("UAC_RRLVUA"),
					new CardHeader("UAC_RRLVUE"),
					new CardHeader("UAC_RRLVUI"),
					new CardHeader("UAC_RRLVUO"),
					new CardHeader("UAC_RRLVUU"),
					new CardHeader("UAC_RRLVLA"),
					new CardHeader("UAC_RRLVLE"),
					new CardHeader("UAC_RRLVLI"),
					new CardHeader("UAC_RRLVLO"),
					new CardHeader("UAC_RRLVLU")
				}, editAnswer: true)
			});
		// Five answers, RECW1 plus each vowel A, E, I, O, U.
		case "LIN_VIS_Recognize_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RECW1", new List<CardHeader>
				{
					new CardHeader("UAC_RECW1A"),
					new CardHeader("UAC_RECW1E"),
					new CardHeader("UAC_RECW1I"),
					new CardHeader("UAC_RECW1O"),
					new CardHeader("UAC_RECW1U")
				}, editAnswer: true)
			});
		// This mirrors the script-letter consonant case, with the same order and the same entries
		// that take the extra 0 argument.
		case "KIN_LIN_Cursive_Letters_Pair_Consonants":
			// CAC_RLCPC is the main card. Its answers use the stem RRLC instead of RSLC, for 44
			// entries.
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLCPC", new List<CardHeader>
				{
					new CardHeader("UAC_RRLCUB"),
					new CardHeader("UAC_RRLCUC"),
					new CardHeader("UAC_RRLCUD"),
					new CardHeader("UAC_RRLCUF"),
					new CardHeader("UAC_RRLCUG"),
					new CardHeader("UAC_RRLCUH"),
					new CardHeader("UAC_RRLCUJ"),
					new CardHeader("UAC_RRLCUK"),
					new CardHeader("UAC_RRLCUL"),
					new CardHeader("UAC_RRLCUM"),
					new CardHeader("UAC_RRLCUN"),
					new CardHeader("UAC_RRLCUP"),
					new CardHeader("UAC_RRLCUQ"),
					new CardHeader("UAC_RRLCUR"),
					new CardHeader("UAC_RRLCUS"),
					new CardHeader("UAC_RRLCUT"),
					new CardHeader("UAC_RRLCUV"),
					new CardHeader("UAC_RRLCUW"),
					new CardHeader("UAC_RRLCUX"),
					new CardHeader("UAC_RRLCUY"),
					new CardHeader("UAC_RRLCUZ"),
					new CardHeader("UAC_RRLCUNN", 0),
					new CardHeader("UAC_RRLCLB"),
					new CardHeader("UAC_RRLCLC"),
					new CardHeader("UAC_RRLCLD"),
					new CardHeader("UAC_RRLCLF"),
					new CardHeader("UAC_RRLCLG"),
					new CardHeader("UAC_RRLCLH"),
					new CardHeader("UAC_RRLCLJ"),
					new CardHeader("UAC_RRLCLK"),
					new CardHeader("UAC_RRLCLL"),
					new CardHeader("UAC_RRLCLM"),
					new CardHeader("UAC_RRLCLN"),
					new CardHeader("UAC_RRLCLP"),
					new CardHeader("UAC_RRLCLQ"),
					new CardHeader("UAC_RRLCLR"),
					new CardHeader("UAC_RRLCLS"),
					new CardHeader("UAC_RRLCLT"),
					new CardHeader("UAC_RRLCLV"),
					new CardHeader("UAC_RRLCLW"),
					new CardHeader("UAC_RRLCLX"),
					new CardHeader("UAC_RRLCLY"),
					new CardHeader("UAC_RRLCLZ"),
					new CardHeader("UAC_RRLCLNN", 0)
				}, editAnswer: true)
			});
		// Level 3 appears before level 2 in the switch, and the order of cases has no effect on
		// which one matches. It has five answers, RECW3P plus each vowel.
		case "LIN_VIS_Recognize_Words_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RECW3", new List<CardHeader>
				{
					new CardHeader("UAC_RECW3PA"),
					new CardHeader("UAC_RECW3PE"),
					new CardHeader("UAC_RECW3PI"),
					new CardHeader("UAC_RECW3PO"),
					new CardHeader("UAC_RECW3PU")
				}, editAnswer: true)
			});
		// Three answers, with the suffixes CA, CU, CO in that order.
		case "LIN_VIS_Recognize_Words_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RECW2", new List<CardHeader>
				{
					new CardHeader("UAC_RECW2CA"),
					new CardHeader("UAC_RECW2CU"),
					new CardHeader("UAC_RECW2CO")
				}, editAnswer: true)
			});
		// Levels 4 and 5 use the same suffixes GA, GO, GU. The level digit inside each name, RECW4
		// or RECW5, keeps them distinct.
		case "LIN_VIS_Recognize_Words_4":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RECW4", new List<CardHeader>
				{
					new CardHeader("UAC_RECW4GA"),
					new CardHeader("UAC_RECW4GO"),
					new CardHeader("UAC_RECW4GU")
				}, editAnswer: true)
			});
		case "LIN_VIS_Recognize_Words_5":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RECW5", new List<CardHeader>
				{
					new CardHeader("UAC_RECW5GA"),
					new CardHeader("UAC_RECW5GO"),
					new CardHeader("UAC_RECW5GU")
				}, editAnswer: true)
			});
		// Seven answers. GUI and GUE follow GU, so UAC_RECW6GU is a prefix of two later names in
		// the same list.
		case "LIN_VIS_Recognize_Words_6":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RECW6", new List<CardHeader>
				{
					new CardHeader("UAC_RECW6GA"),
					new CardHeader("UAC_RECW6GO"),
					new CardHeader("UAC_RECW6GE"),
					new CardHeader("UAC_RECW6GI"),
					new CardHeader("UAC_RECW6GU"),
					new CardHeader("UAC_RECW6GUI"),
					new CardHeader("UAC_RECW6GUE")
				}, editAnswer: true)
			});
		// Two answers, LA then EL.
		case "LIN_VIS_Select_Image_Article_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SAID1", new List<CardHeader>
				{
					new CardHeader("UAC_SAID1LA"),
					new CardHeader("UAC_SAID1EL")
				}, editAnswer: true)
			});
		// Two answers, LAS then LOS.
		case "LIN_VIS_Select_Image_Article_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SAID2", new List<CardHeader>
				{
					new CardHeader("UAC_SAID2LAS"),
					new CardHeader("UAC_SAID2LOS")
				}, editAnswer: true)
			});
		case "LIN_VIS_Identify_Syllable_Word_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RISW1", new List<CardHeader> { new CardHeader("UAC_RISW1") }, editAnswer: true)
			});
		// Select_Words_RR_1 and Select_Words_J_1 use SEWRR1 and SEWJ1.
		case "LIN_VIS_Select_Words_RR_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SEWRR1", new List<CardHeader> { new CardHeader("UAC_SEWRR1") }, editAnswer: true)
			});
		case "LIN_VIS_Select_Words_J_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SEWJ1", new List<CardHeader> { new CardHeader("UAC_SEWJ1") }, editAnswer: true)
			});
		// Order_Words_Sentence levels 1 and 2 use OWRS1 and OWRS2. Order_Words_1, further down,
		// uses ORWD1.
		case "LIN_VIS_Order_Words_Sentence_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_OWRS1", new List<CardHeader> { new CardHeader("UAC_OWRS1") }, editAnswer: true)
			});
		case "LIN_VIS_Form_Words_Contain_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FOWC1", new List<CardHeader> { new CardHeader("UAC_FOWC1") }, editAnswer: true)
			});
		case "LIN_VIS_Form_Words_Contain_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FOWC2", new List<CardHeader> { new CardHeader("UAC_FOWC2") }, editAnswer: true)
			});
		// Discover_Words_Start_Letter levels 1 to 8 use DWSL1 to DWSL8. The cases are spread
		// through the switch, with level 7 listed right after level 1.
		case "LIN_KIN_Discover_Words_Start_Letter_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL1", new List<CardHeader> { new CardHeader("UAC_DWSL1") }, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_7":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL7", new List<CardHeader> { new CardHeader("UAC_DWSL7") }, editAnswer: true)
			});
		// Three answers numbered 12 to 14. The list has no UAC_REWF11 entry.
		case "LIN_VIS_Read_Words_F_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_REWF1", new List<CardHeader>
				{
					new CardHeader("UAC_REWF12"),
					new CardHeader("UAC_REWF13"),
					new CardHeader("UAC_REWF14")
				}, editAnswer: true)
			});
		// Two answers, SOF then STR.
		case "LIN_VIS_Recognize_Strong_Soft_R_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RESSR1", new List<CardHeader>
				{
					new CardHeader("UAC_RESSR1SOF"),
					new CardHeader("UAC_RESSR1STR")
				}, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL2", new List<CardHeader> { new CardHeader("UAC_DWSL2") }, editAnswer: true)
			});
		// This mirrors the script-letter second consonant case. The third entry of each half
		// passes the extra 0 argument.
		case "KIN_LIN_Cursive_Letters_Pair_Consonants_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RLCPC2", new List<CardHeader>
				{
					new CardHeader("UAC_RRLCU2Z"),
					new CardHeader("UAC_RRLCU2LL"),
					new CardHeader("UAC_RRLCU2NN", 0),
					new CardHeader("UAC_RRLCU2V"),
					new CardHeader("UAC_RRLCU2CH"),
					new CardHeader("UAC_RRLCU2K"),
					new CardHeader("UAC_RRLCU2Y"),
					new CardHeader("UAC_RRLCU2X"),
					new CardHeader("UAC_RRLCU2W"),
					new CardHeader("UAC_RRLCL2Z"),
					new CardHeader("UAC_RRLCL2LL"),
					new CardHeader("UAC_RRLCL2NN", 0),
					new CardHeader("UAC_RRLCL2V"),
					new CardHeader("UAC_RRLCL2CH"),
					new CardHeader("UAC_RRLCL2K"),
					new CardHeader("UAC_RRLCL2Y"),
					new CardHeader("UAC_RRLCL2X"),
					new CardHeader("UAC_RRLCL2W")
				}, editAnswer: true)
			});
		case "LIN_MAT_Count_Syllables_Filling_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CSF3", new List<CardHeader> { new CardHeader("UAC_CSF3") }, editAnswer: true)
			});
		case "LIN_VIS_Underline_Word_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ROSW1", new List<CardHeader> { new CardHeader("UAC_ROSW1") }, editAnswer: true)
			});
		// Read_Relation_1 uses RERE1, while Read_Relation_Words levels 1 and 2 use RRWCH1 and
		// RRWCH2.
		case "LIN_KIN_Read_Relation_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RERE1", new List<CardHeader> { new CardHeader("UAC_RERE1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_REWNN1", new List<CardHeader> { new CardHeader("UAC_REWNN1") }, editAnswer: true)
			});
		// Classify_Words_Syllables levels 1 and 2 use CAWSY1 and CAWSY2.
		case "LIN_KIN_Classify_Words_Syllables_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CAWSY1", new List<CardHeader> { new CardHeader("UAC_CAWSY1") }, editAnswer: true)
			});
		case "LIN_KIN_Classify_Words_Syllables_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CAWSY2", new List<CardHeader> { new CardHeader("UAC_CAWSY2") }, editAnswer: true)
			});
		case "LIN_KIN_Read_Relation_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RRWCH1", new List<CardHeader> { new CardHeader("UAC_RRWCH1") }, editAnswer: true)
			});
		// Four answers: UN, UNA, UNOS, UNAS.
		case "LIN_VIS_Identify_Article_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IDART1", new List<CardHeader>
				{
					new CardHeader("UAC_IDA1UN"),
					new CardHeader("UAC_IDA1UNA"),
					new CardHeader("UAC_IDA1UNOS"),
					new CardHeader("UAC_IDA1UNAS")
				}, editAnswer: true)
			});
		// Form_Words_Contain levels 1 to 5 use FOWC1 to FOWC5, spread across the switch.
		case "LIN_VIS_Form_Words_Contain_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FOWC3", new List<CardHeader> { new CardHeader("UAC_FOWC3") }, editAnswer: true)
			});
		case "LIN_VIS_Form_Words_Contain_4":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FOWC4", new List<CardHeader> { new CardHeader("UAC_FOWC4") }, editAnswer: true)
			});
		case "LIN_KIN_Words_Relation_Br_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WRBR1", new List<CardHeader> { new CardHeader("UAC_WRBR1") }, editAnswer: true)
			});
		case "LIN_VIS_Completed_Words_Bl_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_COWBL1", new List<CardHeader> { new CardHeader("UAC_COWBL1") }, editAnswer: true)
			});
		case "LIN_VIS_Order_Words_Sentence_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_OWRS2", new List<CardHeader> { new CardHeader("UAC_OWRS2") }, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL3", new List<CardHeader> { new CardHeader("UAC_DWSL3") }, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_4":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL4", new List<CardHeader> { new CardHeader("UAC_DWSL4") }, editAnswer: true)
			});
		case "LIN_KIN_Words_Rhyme_Relation_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WORR1", new List<CardHeader> { new CardHeader("UAC_WORR1") }, editAnswer: true)
			});
		case "LIN_VIS_2_Space_Words_K":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SAWOK", new List<CardHeader> { new CardHeader("UAC_SAWOK") }, editAnswer: true)
			});
		case "LIN_VIS_Consonantal_Groups_Read_Gr":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CGRGR", new List<CardHeader> { new CardHeader("UAC_CGRGR") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Description_Word_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_REDW1", new List<CardHeader> { new CardHeader("UAC_REDW1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Words_Fl_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWFL1", new List<CardHeader> { new CardHeader("UAC_RWFL1") }, editAnswer: true)
			});
		case "LIN_VIS_Complete_Word_CR_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CWCR1", new List<CardHeader> { new CardHeader("UAC_CWCR1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Words_CL_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWCL1", new List<CardHeader> { new CardHeader("UAC_RWCL1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Words_GL_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWGL1", new List<CardHeader> { new CardHeader("UAC_RWGL1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Words_DR_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWDR1", new List<CardHeader> { new CardHeader("UAC_RWDR1") }, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_5":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL5", new List<CardHeader> { new CardHeader("UAC_DWSL5") }, editAnswer: true)
			});
		// Two answers. Level 2 below swaps BR and BL for CR and CL, and the digit 1 for 2.
		case "LIN_VIS_Select_Element_Group_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SEGRO1", new List<CardHeader>
				{
					new CardHeader("UAC_SEGBR1"),
					new CardHeader("UAC_SEGBL1")
				}, editAnswer: true)
			});
		case "LIN_VIS_Select_Element_Group_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SEGRO2", new List<CardHeader>
				{
					new CardHeader("UAC_SEGCR2"),
					new CardHeader("UAC_SEGCL2")
				}, editAnswer: true)
			});
		case "LIN_KIN_Listening_Relation_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_LREWO1", new List<CardHeader> { new CardHeader("UAC_LREWO1") }, editAnswer: true)
			});
		// Space_Words_DR uses SWDR1, with a digit, whereas Space_Words_K uses SAWOK without one.
		case "LIN_VIS_2_Space_Words_DR":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SWDR1", new List<CardHeader> { new CardHeader("UAC_SWDR1") }, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_6":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL6", new List<CardHeader> { new CardHeader("UAC_DWSL6") }, editAnswer: true)
			});
		case "LIN_VIS_Form_Words_Contain_5":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FOWC5", new List<CardHeader> { new CardHeader("UAC_FOWC5") }, editAnswer: true)
			});
		// Four answers. GUUI and GUUE are separate names from GUI and GUE, differing by one U.
		case "LIN_VIS_Complete_Word_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_COWOR1", new List<CardHeader>
				{
					new CardHeader("UAC_COWOR1GUI"),
					new CardHeader("UAC_COWOR1GUE"),
					new CardHeader("UAC_COWOR1GUUI"),
					new CardHeader("UAC_COWOR1GUUE")
				}, editAnswer: true)
			});
		// Two answers, GE then GI.
		case "LIN_VIS_Complete_Word_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_COWOR2", new List<CardHeader>
				{
					new CardHeader("UAC_COWOR2GE"),
					new CardHeader("UAC_COWOR2GI")
				}, editAnswer: true)
			});
		// Two answers whose names end in QUE and QUI after the stem FOUWQUI1.
		case "LIN_VIS_Found_Words_Qui_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FOUWQUI1", new List<CardHeader>
				{
					new CardHeader("UAC_FOUWQUI1QUE"),
					new CardHeader("UAC_FOUWQUI1QUI")
				}, editAnswer: true)
			});
		// Two answers, CONGRO plus FR and FL.
		case "LIN_VIS_Consonantal_Groups_Find_Fr_Fl":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CONGRO", new List<CardHeader>
				{
					new CardHeader("UAC_CONGROFR"),
					new CardHeader("UAC_CONGROFL")
				}, editAnswer: true)
			});
		// Four answers in the order LA, LAS, LOS, EL.
		case "LIN_VIS_Identify_Article_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IDART2", new List<CardHeader>
				{
					new CardHeader("UAC_IDA2LA"),
					new CardHeader("UAC_IDA2LAS"),
					new CardHeader("UAC_IDA2LOS"),
					new CardHeader("UAC_IDA2EL")
				}, editAnswer: true)
			});
		// Level 3 has the same four suffixes as level 1, but lists UNAS before UNOS.
		case "LIN_VIS_Identify_Article_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IDART3", new List<CardHeader>
				{
					new CardHeader("UAC_IDA3UN"),
					new CardHeader("UAC_IDA3UNA"),
					new CardHeader("UAC_IDA3UNAS"),
					new CardHeader("UAC_IDA3UNOS")
				}, editAnswer: true)
			});
		// Three answers, ending in TR, TL and TLR.
		case "LIN_KIN_Machine_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DGC1", new List<CardHeader>
				{
					new CardHeader("UAC_DGC1TR"),
					new CardHeader("UAC_DGC1TL"),
					new CardHeader("UAC_DGC1TLR")
				}, editAnswer: true)
			});
		// Four answers, numbered 1 to 4.
		case "LIN_VIS_Recognize_Words_Number_Syllables_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWNS", new List<CardHeader>
				{
					new CardHeader("UAC_RWNS1"),
					new CardHeader("UAC_RWNS2"),
					new CardHeader("UAC_RWNS3"),
					new CardHeader("UAC_RWNS4")
				}, editAnswer: true)
			});
		// Six answers under CAC_IPP1. The challenge name starts with a lowercase "identify" and
		// matching is case-sensitive, so the name must be passed exactly as written.
		case "LIN_VIS_identify_Personal_Pronouns_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IPP1", new List<CardHeader>
				{
					new CardHeader("UAC_IPP1TU"),
					new CardHeader("UAC_IPP1NOS"),
					new CardHeader("UAC_IPP1EL"),
					new CardHeader("UAC_IPP1ELL"),
					new CardHeader("UAC_IPP1YO"),
					new CardHeader("UAC_IPP1UST")
				}, editAnswer: true)
			});
		// Two answers, C then P.
		case "LIN_VIS_Recognize_Common_Proper_Nouns_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCPN1", new List<CardHeader>
				{
					new CardHeader("UAC_RCPN1C"),
					new CardHeader("UAC_RCPN1P")
				}, editAnswer: true)
			});
		case "LIN_VIS_Identify_Words_Start_Capital_Letter_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IWCL1", new List<CardHeader> { new CardHeader("UAC_IWCL1") }, editAnswer: true)
			});
		// Six answers in three pairs, X, Y and Z, each with U before L.
		case "LIN_VIS_Space_Letters_Handwritten_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SLH1", new List<CardHeader>
				{
					new CardHeader("UAC_SLH1XU"),
					new CardHeader("UAC_SLH1XL"),
					new CardHeader("UAC_SLH1YU"),
					new CardHeader("UAC_SLH1YL"),
					new CardHeader("UAC_SLH1ZU"),
					new CardHeader("UAC_SLH1ZL")
				}, editAnswer: true)
			});
		case "LIN_KIN_Kitchen_Words_Diphthongs_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KWD1", new List<CardHeader> { new CardHeader("UAC_KWD1") }, editAnswer: true)
			});
		case "LIN_VIS_Identify_Antonyms_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IDEANT1", new List<CardHeader> { new CardHeader("UAC_IDEANT1") }, editAnswer: true)
			});
		case "LIN_VIS_Interrog_Phrases_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_KWD1", new List<CardHeader> { new CardHeader("UAC_KWD1") }, editAnswer: true)
			});
		case "LIN_VIS_Identify_Words_Homonyms_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IWHN1", new List<CardHeader> { new CardHeader("UAC_IWHN1") }, editAnswer: true)
			});
		case "LIN_VIS_Identify_Augmentative_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IAW1", new List<CardHeader> { new CardHeader("UAC_IAW1") }, editAnswer: true)
			});
		// Three answers, named RWSR2 followed by 1, 2 and 3.
		case "LIN_VIS_Recognize_Strong_Soft_R_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWSR2", new List<CardHeader>
				{
					new CardHeader("UAC_RWSR21"),
					new CardHeader("UAC_RWSR22"),
					new CardHeader("UAC_RWSR23")
				}, editAnswer: true)
			});
		// Three answers: PR, PA, FU.
		case "LIN_VIS_Identify_Verb_Tenses_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IVT1", new List<CardHeader>
				{
					new CardHeader("UAC_IVT1PR"),
					new CardHeader("UAC_IVT1PA"),
					new CardHeader("UAC_IVT1FU")
				}, editAnswer: true)
			});
		case "LIN_VIS_Identify_Diminutive_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IDW1", new List<CardHeader> { new CardHeader("UAC_IDW1") }, editAnswer: true)
			});
		// Words_Rhyme_1 uses RRPR1. The similar Recognize_Words_Rhyme_1 and Words_Rhyme_Relation_1
		// cases use RWOR1 and WORR1.
		case "LIN_VIS_Words_Rhyme_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RRPR1", new List<CardHeader> { new CardHeader("UAC_RRPR1") }, editAnswer: true)
			});
		case "LIN_VIS_Recognize_Verbs_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RVPC1", new List<CardHeader> { new CardHeader("UAC_RVPC1") }, editAnswer: true)
			});
		case "LIN_VIS_Identify_Words_Homophones_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DPHO1", new List<CardHeader> { new CardHeader("UAC_DPHO1") }, editAnswer: true)
			});
		case "LIN_VIS_Understand_Story_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CCUS1", new List<CardHeader> { new CardHeader("UAC_CCUS1") }, editAnswer: true)
			});
		// Complete_Word_3 uses RACC3, unlike levels 1 and 2, which use the COWOR stem.
		case "LIN_VIS_Complete_Word_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RACC3", new List<CardHeader> { new CardHeader("UAC_RACC3") }, editAnswer: true)
			});
		// Two answers, F then M.
		case "LIN_VIS_Use_Gender_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_UGW1", new List<CardHeader>
				{
					new CardHeader("UAC_UGW1F"),
					new CardHeader("UAC_UGW1M")
				}, editAnswer: true)
			});
		case "LIN_VIS_Identifies_Synonyms_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ISYN1", new List<CardHeader> { new CardHeader("UAC_ISYN1") }, editAnswer: true)
			});
		// Two answers, S then P.
		case "LIN_VIS_Words_Singular_Plural_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_WSP1", new List<CardHeader>
				{
					new CardHeader("UAC_WSP1S"),
					new CardHeader("UAC_WSP1P")
				}, editAnswer: true)
			});
		case "LIN_VIS_Comprises_Legends_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CLEG1", new List<CardHeader> { new CardHeader("UAC_CLEG1") }, editAnswer: true)
			});
		case "LIN_VIS_Understands_Fable_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_COMFA1", new List<CardHeader> { new CardHeader("UAC_COMFA1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Comprehensive_News":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCNO1", new List<CardHeader> { new CardHeader("UAC_RCNO1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_Comprehensive_Recipes":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RCES1", new List<CardHeader> { new CardHeader("UAC_RCES1") }, editAnswer: true)
			});
		case "LIN_VIS_Body_Parts_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_BOPAR1", new List<CardHeader> { new CardHeader("UAC_BOPAR1") }, editAnswer: true)
			});
		case "LIN_MAT_Count_Syllables_Filling_4":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CSF4", new List<CardHeader> { new CardHeader("UAC_CSF4") }, editAnswer: true)
			});
		case "LIN_KIN_Read_Relation_Words_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RRWCH2", new List<CardHeader> { new CardHeader("UAC_RRWCH2") }, editAnswer: true)
			});
		case "LIN_VIS_Associate_Cognates_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ASOC1", new List<CardHeader> { new CardHeader("UAC_ASOC1") }, editAnswer: true)
			});
		case "LIN_KIN_Relation_3D_Figures_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RE3DF1", new List<CardHeader> { new CardHeader("UAC_RE3DF1") }, editAnswer: true)
			});
		case "LIN_VIS_Face_Parts_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FAPA1", new List<CardHeader> { new CardHeader("UAC_FAPA1") }, editAnswer: true)
			});
		case "LIN_KIN_Read_Understand_Select_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_REUSE1", new List<CardHeader> { new CardHeader("UAC_REUSE1") }, editAnswer: true)
			});
		// Apply_Cognates uses APCOG1 and Associate_Cognates uses ASOC1, while the 2D_Cognates case
		// uses RAC2D1.
		case "LIN_VIS_Apply_Cognates_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_APCOG1", new List<CardHeader> { new CardHeader("UAC_APCOG1") }, editAnswer: true)
			});
		case "LIN_VIS_Recognize_Words_Rhyme_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RWOR1", new List<CardHeader> { new CardHeader("UAC_RWOR1") }, editAnswer: true)
			});
		case "LIN_VIS_Fluently_Read_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_LFPU1", new List<CardHeader> { new CardHeader("UAC_LFPU1") }, editAnswer: true)
			});
		case "LIN_VIS_Vocabulary_Professions_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DVOPR1", new List<CardHeader> { new CardHeader("UAC_DVOPR1") }, editAnswer: true)
			});
		case "LIN_VIS_2D_Cognates_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RAC2D1", new List<CardHeader> { new CardHeader("UAC_RAC2D1") }, editAnswer: true)
			});
		case "LIN_VIS_Recognize_Synonym_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_RSYM1", new List<CardHeader> { new CardHeader("UAC_RSYM1") }, editAnswer: true)
			});
		case "LIN_VIS_Associate_Articles_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_LCEO1", new List<CardHeader> { new CardHeader("UAC_LCEO1") }, editAnswer: true)
			});
		case "LIN_VIS_Order_Words_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_ORWD1", new List<CardHeader> { new CardHeader("UAC_ORWD1") }, editAnswer: true)
			});
		case "LIN_VIS_Riddle_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_CTARD1", new List<CardHeader> { new CardHeader("UAC_CTARD1") }, editAnswer: true)
			});
		case "LIN_VIS_Read_TongueTwisters_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_LPTL1", new List<CardHeader> { new CardHeader("UAC_LPTL1") }, editAnswer: true)
			});
		// Stories_FSC levels 2 and 3 appear before level 1, which sits near the end of the switch.
		// All three use SFSC plus the level digit.
		case "LIN_VIS_Stories_FSC_2":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SFSC2", new List<CardHeader> { new CardHeader("UAC_SFSC2") }, editAnswer: true)
			});
		case "LIN_VIS_Stories_FSC_3":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SFSC3", new List<CardHeader> { new CardHeader("UAC_SFSC3") }, editAnswer: true)
			});
		case "LIN_VIS_Coloring_Syllables_4":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SOSC4", new List<CardHeader> { new CardHeader("UAC_SOSC4") }, editAnswer: true)
			});
		case "LIN_VIS_Dobble_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DOBB1", new List<CardHeader> { new CardHeader("UAC_DOBB1") }, editAnswer: true)
			});
		case "LIN_VIS_Position_Objects_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_POSOBJ1", new List<CardHeader> { new CardHeader("UAC_POSOBJ1") }, editAnswer: true)
			});
		case "INTER_VIS_Values_Positive_Negative_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_VAPSO1", new List<CardHeader> { new CardHeader("UAC_VAPSO1") }, editAnswer: true)
			});
		case "LIN_VIS_Stories_FSC_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SFSC1", new List<CardHeader> { new CardHeader("UAC_SFSC1") }, editAnswer: true)
			});
		case "VIS_KIN_1_Free_Painting":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_FRP1", new List<CardHeader> { new CardHeader("UAC_FRP1") }, editAnswer: true)
			});
		// The IICF2 names here continue from IICF1 of Information_Integration_Cards_1.
		case "LIN_VIS_Information_Integration_Cards_FSC_MX":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_IICF2", new List<CardHeader> { new CardHeader("UAC_IICF2") }, editAnswer: true)
			});
		// The answer SAWOKF extends the SAWOK stem of LIN_VIS_2_Space_Words_K with an F.
		case "LIN_VIS_2_Space_Words_FSC_1":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_SAWOKF", new List<CardHeader> { new CardHeader("UAC_SAWOKF") }, editAnswer: true)
			});
		case "LIN_KIN_Discover_Words_Start_Letter_8":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_DWSL8", new List<CardHeader> { new CardHeader("UAC_DWSL8") }, editAnswer: true)
			});
		// This is the last named case before the default. A new challenge needs its own case above
		// the default label.
		case "VIS_NAT_3D_Coloring_Zeppelin":
			return new List<CardHeader>(new CardHeader[1]
			{
				new CardHeader("CAC_COLZE", new List<CardHeader> { new CardHeader("UAC_COLZE") }, editAnswer: true)
			});
		// A null result covers both a null name and an unknown name. Callers must test for null
		// before using the list.
		default:
			// No exception is thrown for an unknown name. The log line at the top of the method is
			// the only trace of the failed lookup.
			return null;
		}
	}
}
