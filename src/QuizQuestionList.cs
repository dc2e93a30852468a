/*
 * Builds, once, an in-memory bank of quiz questions from string rows, each tagged with a
 * difficulty and the scene it belongs to, and serves selections from it. The static constructor
 * parses every row into a QuizQuestion wrapped with its difficulty and scene name.
 * GetQuizQuestionListByDifficultyAndSceneName then copies the bank, shuffles the copy and returns
 * the first matches up to the requested count. Core.Quiz asks for difficulty 1 and the active
 * scene's name, so a row reaches a quiz only when its scene field equals that name exactly.
 */
using System;
using System.Collections.Generic;

public static class QuizQuestionList {

	/// <summary>
	/// Raw rows in a fixed layout: index 0 difficulty as text, 1 scene name, 2 question, 3 to 6
	/// four options, 7 a final field. Every row here has "1" at both index 0 and index 7. Only the
	/// static constructor reads this list.
	/// </summary>
	private static List<string[]> initQuizQuestioList;

	/// <summary>
	/// Parsed bank, filled once by the static constructor and not changed afterwards; selections
	/// work on a copy.
	/// </summary>
	private static List<QuizQuestionWrapper> quizQuestionWrapperList;

	/// <summary>
	/// Runs once, before the first use of the class, so the full bank exists before any quiz is
	/// requested.
	/// </summary>
	static QuizQuestionList() {

		initQuizQuestioList = new List<string[]>();
        // 17 rows for Castello Buonconsiglio. The scene string must match the GameStatus key and
        // the scene name character for character, since the selector compares with Equals.
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Quale fra le seguenti non è una sezione del castello?", "Torre Verde", "Castelvecchio", "Magno Palazzo", "Giunta Albertiana", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Com'è impropriamente chiamato il mastio (l’imponente torre cilindrica) del castello?", "Torre d’Augusto", "Torre Verde", "Torre Vanga", "Torre d'Avorio", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Da quale ufficiale dell’Impero Austro-Ungarico fu donata nella prima metà dell’Ottocento la collezione egizia presente nel castello?", "Taddeo Tonelli" , "Federico Vanga", "Bernardo Clesio", "Francesco Giuseppe", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Fino a quale secolo il castello fu residenza dei principi vescovi di Trento?", "XVIII", "XX", "XV", "XIII", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Con l'effigie di quale principe vescovo termina la serie di ritratti presente nella Sala dei Vescovi?", "Pietro Vigilio Thun", "Bernardo Clesio", "Cristoforo Madruzzo", "Johannes Hinderbach", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Chi fu l'ultimo principe vescovo di Trento (1776-1800)?", "Pietro Vigilio Thun", "Federico Vanga", "Bernardo Clesio", "Cristoforo Madruzzo", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "A quale tema sono dedicati gli affreschi presenti nella Torre del Falco?", "Caccia" , "Guerra", "Natura", "Governo", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Qual è il nome dell'opera che decora le pareti di Torre Aquila?", "Ciclo dei Mesi", "Ciclo delle Stagioni", "Ciclicità del Tempo", "Eterno Ritorno", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "L'affresco rappresentante quale periodo è andato perduto nell'incendio che coinvolse Torre Aquila?", "Mese di Marzo", "Mese di Settembre", "Estate", "Inverno", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Quale stanza è detta \"del tribunale\" perchè in essa, durante la prima guerra mondiale, venne processato e condannato a morte l’irredentista trentino Cesare Battisti?", "Stua della Famea", "Sala Grande", "Sala delle Udienze", "Sala dei Vescovi", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Quale fra le seguenti è la sala più grande del castello?", "Sala Grande", "Sala degli Specchi", "Sala delle Udienze", "Sala dei Vescovi", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Quanti volumi raccolti da Bernardo Clesio sono contenuti nella bibblioteca del castello?", "Circa 1000", "Circa 500", "Circa 3000", "Circa 8000", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Con quale opera è affrescata la volta di una delle sale della Giunta Albertiana?", "Trionfo della Fede Cristiana", "Ciclicità del Tempo", "Passione di Cristo", "Ciclo dei Mesi", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "In quale anno Bernardo Clesio divenne cardinale?", "1530", "1280", "1020", "1670", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "Di quale imperatore Bernardo Clesio fu intimo consigliere?", "Carlo V", "Massimiliano I", "Ferdinando I", "Federico III", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "In quale anno Bernardo Clesio divenne vescovo di Trento?", "1514", "1230", "1120", "1640", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Castello Buonconsiglio", "La corrispondenza con quale filosofo testimonia l'interesse per gli studi umanistici di Bernardo Clesio?", "Erasmo da Rotterdam", "Martin Lutero", "Giovanni Calvino", "Tommaso Campanella", "1" });
		// 14 rows for Cattedrale San Vigilio.
		initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "In che anno papa Pio X elevò la cattedrale al rango di basilica minore?", "1913", "1842", "1967", "1725", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Quale fra i seguenti martiri non è sepolto nella basilica paleocristiana insieme al vescovo Vigilio?", "Tarcisio", "Sisinnio", "Martirio", "Alessandro", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "In quale luogo Vigilio di Trento venne ucciso per aver tentato di diffondere il cristianesimo celebrando la Messa e gettando una statua di Saturno in un fiume?", "Val Rendena", "Val di Non", "Val di Sole", "Valsugana", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "In quale giorno Sisinnio, Martirio ed Alessandro vennero uccisi per aver tentato di convertire i pagani al cristianesimo?", "29 maggio 397", "12 aprile 634", "24 giugno 172", "07 ottobre 931", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Cosa rappresenta il grande rosone presente sulla facciata nord della cattedrale?", "Ruota della fortuna", "Ciclo del tempo", "Rosa dei venti", "Punti cardinali", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "In quale periodo avvenne il Concilio di Trento?", "1545 - 1563", "1486 - 1504", "1332 - 1338", "1618 - 1636", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Quale contrasto fu chiamato a risolvere il Concilio di Trento?", "Cattolico-Protestante", "Cristiano-Islamico", "Cristiano-Ebraico", "Cattolico-Ortodosso", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Chi fu il primo ad appellarsi a un concilio ecumenico nel 1520 (appello sostenuto dall'imperatore Carlo V e dal vescovo di Trento Bernardo Clesio)?", "Martin Lutero", "Papa Clemente VII", "Papa Paolo III", "Carlo Borromeo", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Sotto il pontificato di quale papa iniziò il Concilio di Trento?", "Paolo III", "Clemente VII", "Paolo IV", "Pio IV", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Cosa si trova sotto al pavimento del Duomo di Trento alla profondità di circa 3 metri?", "Basilica paleocristiana", "Prigione", "Residenza vescovile", "Lago sotterraneo", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Cosa rappresentano le dodici foglie del rosone presente sulla facciata nord del Duomo di Trento?", "Ore", "Mesi", "Venti", "Direzioni", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "Cos'è inciso alla base della facciata nord della cattedrale?", "Antiche unità di misura", "Stemma famiglia Thun", "Proverbio in lingua retica", "Mappa della città", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "La fusione di quali stili architettonici rappresenta uno dei maggiori vanti del Duomo di Trento?", "Romanico e Gotico", "Romanico e Barocco", "Gotico e Barocco", "Gotico e Rinascimentale", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Cattedrale San Vigilio", "In quale museo è attualmente conservata una tela rappresentante l'interno del Duomo di Trento al tempo del Concilio?", "Louvre di Parigi ", "Mart di Rovereto", "Musei Vaticani", "Muse di Trento", "1" });
		// 7 rows for Chiesa San Pietro e Paolo.
		initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "A quale secolo risale la chiesa (riedificata poi nel XV secolo)?", "XII", "IX", "XIV", "VI", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "Da chi fu progettata nel 1848 la neogotica facciata della chiesa?", "Pietro Estense Selvatico", "Stefano Salterio", "Davide Rigatti", "Andrea Malfatti", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "Da chi fu voluta, verso la fine del XV secolo, la ricostruzione della chiesa?", "Johannes Hinderbach", "Bernardo Clesio ", "Federico Vanga", "Cristoforo Madruzzo", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "Quale santo rappresenta la statua che corona l'elegante facciata della chiesa?", "San Pietro", "San Paolo", "San Francesco", "San Biagio", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "A chi è dedicata la cappella della chiesa?", "Simonino di Trento", "San Pietro", "San Paolo", "San Romedio", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "A chi fu ingiustamente attribuito nel 1475 il presunto omicidio del fanciullo Simonino di Trento?", "Comunità ebraica", "Comunità ortodossa", "Viandante francese", "Viandante austriaco", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Chiesa San Pietro e Paolo", "Fino a quando Simonino di Trento fu considerato martire e beato dalla Chiesa Cattolica?", "1965", "2006", "1824", "1683", "1" });
        // 10 rows for Palazzo Pretorio.
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Con quale nome è anche conosciuta la Torre di Piazza che in origine rappresentava il mastio di Palazzo Pretorio?", "Torre Civica", "Torre Vanga", "Torre Tridente", "Torre Magna", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "A partire da quale secolo fu edificata la torre?", "XI", "VIII", "XV", "XVII", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Sui resti di quale porta romana sorge la torre?", "Porta Veronensis", "Porta S. Croce", "Porta Tridentum", "Porta Augusta", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Qual è il nome della campana conservata nella torre, un tempo usata per chiamare la popolazione alle assemblee e alle condanne a morte eseguite in Piazza Duomo?", "Campana della Renga", "Maria Dolens", "Campana di Cristo Re", "Campanone", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Che funzione svolse in passato la Torre di Piazza?", "Prigione", "Residenza famiglia Thun", "Magazzino viveri", "Panificio", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Fino a quale secolo Palazzo Pretorio fu residenza vescovile?", "XIII", "XV", "IX", "XVII", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Con quale nome era anche conosciuto in passato Palazzo Pretorio?", "Palatium Episcopatus", "Magno Palazzo", "Palazzo delle Albere", "Palatium Vetus", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Quale fra i seguenti è il museo ospitato nel cuore di Palazzo Pretorio?", "Museo Diocesano Tridentino", "Galleria Civica", "Mart", "Muse", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Quanto è alta la Torre di Piazza?", "Circa 43m", "Circa 31m", "Circa 55m", "Circa 62m", "1" });
        initQuizQuestioList.Add(new string[] { "1", "Palazzo Pretorio", "Quale fra le seguenti funzioni non è mai stata svolta in passato da Palazzo Pretorio?", "Deposito militare", "Residenza vescovile", "Sede pretore", "Sede Corte di Giustizia", "1" });
		// 6 rows for Palazzo Vescovo, the smallest group; a request for more than 6 questions for
		// this scene returns only 6.
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Vescovo", "Quale evento si svolge nel periodo natalizio in Piazza Fiera?", "Mercatino di Nalate", "Festival dell'Economia", "Film Festival", "Feste Vigiliane", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Vescovo", "Quale fra i seguenti edifici storici delimita la piazza insieme al Torrione Madruzziano e alle Mura Vanghiane?", "Palazzo Arcivescovile", "Torre Civica", "Palazzo Geremia", "Torre Vanga", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Vescovo", "Per quale scopo è stato eretto nei pressi della porta di S. Croce il Torrione Madruzziano?", "Difensivo", "Decorativo", "Didattico", "Abitativo", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Vescovo", "Da chi fu avviato nel XIII secolo il cantiere delle Mura Vanghiane?", "Federico Vanga", "Bernardo Clesio", "Pietro Vigilio Thun", "Johannes Hinderbach", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Vescovo", "Quanto sono mediamente alte le Mura Vanghiane che un tempo circondavano l'intera città?", "15 metri", "20 metri", "10 metri", "25 metri", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Vescovo", "In quale anno il Torrione Madruzziano fu ridefinito nell'aspetto attuale per ricavarvi abitazioni e negozi?", "1835", "1916", "1987", "1742", "1" });
		// 9 rows for Palazzo Thun, the last group; the bank holds 63 rows in all.
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "In quale anno il palazzo divenne proprietà della famiglia Thun?", "1454", "1267", "1048", "1629", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "In quale anno il palazzo fu acquistato dal Comune di Trento?", "1873", "1645", "1927", "1504", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "Quale ente risiede attualmente nel palazzo?", "Comune di Trento", "Prefettura", "Corte d'appello", "Provincia di Trento", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "Quale dio romano rappresenta la statua presente nel cortile del palazzo?", "Nettuno", "Poseidone", "Giove", "Marte", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "Di cosa viene esortato a spogliarsi chi entra nella Sala del Consiglio Comunale?", "Dell'interesse privato", "Dell'orgoglio", "Della fretta", "Del cappello", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "Di dove è originaria la famiglia Thun?", "Val di Non", "Val di Sole", "Val di Fiemme", "Val di Cembra", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "Quale fra i seguenti castelli non è stato proprietà della famiglia Thun?", "Castel Beseno", "Castel Thun", "Castel Bragher", "Castelfondo", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "Quale fra i seguenti membri della famiglia Thun non è stato principe vescovo di Trento?", "Joseph Maria", "Sigismondo Alfonso", "Domenico Antonio", "Pietro Vigilio", "1" });
		initQuizQuestioList.Add(new string[] { "1", "Palazzo Thun", "In origine, qual era il nome della famiglia Thun?", "Tono", "Tuono", "Thuner", "Thunese", "1" });
		
		quizQuestionWrapperList = new List<QuizQuestionWrapper>();
		
		foreach(String[] quizQuestionArray in initQuizQuestioList) {

			// Drops the difficulty and scene name: the QuizQuestion receives six strings, the
			// question at index 0, the four options at 1 to 4 in row order, and the row's final
			// field at 5. E.g. the first Castello row gives [question, "Torre Verde",
			// "Castelvecchio", "Magno Palazzo", "Giunta Albertiana", "1"].
			string[] answersArray = new string[] { quizQuestionArray[2], quizQuestionArray[3], quizQuestionArray[4], quizQuestionArray[5], quizQuestionArray[6], quizQuestionArray[7] };
			
			QuizQuestion quizQuestion =  new QuizQuestion(answersArray);

			// TryParse leaves 0 when the text isn't a whole number, so such a row would only match
			// a request for difficulty 0; every row here parses to 1.
			int difficulty = 0;

			Int32.TryParse(quizQuestionArray[0], out difficulty);

			// Wrappers are added in row order; that order matters only until the selector shuffles
			// its copy.
			QuizQuestionWrapper quizQuestionWrapper = new QuizQuestionWrapper(difficulty, quizQuestionArray[1], quizQuestion);

			quizQuestionWrapperList.Add(quizQuestionWrapper);
			
		}

	}

	/// <summary>
	/// Returns up to count questions for the given difficulty and scene, in the order the shuffled
	/// copy yields them. An unknown scene name or difficulty gives an empty list. Because cnt is
	/// tested only right after it is incremented, a count of 0 or below never stops the loop and
	/// every match is returned.
	/// </summary>
	public static List<QuizQuestion> GetQuizQuestionListByDifficultyAndSceneName(int difficulty, string sceneName, int count) {
		
		// Shuffling a copy keeps the shared bank's order unchanged for later calls.
		List<QuizQuestionWrapper> quizQuestionWrapperListCopy = new List<QuizQuestionWrapper>(quizQuestionWrapperList);
		
		Util.Shuffle<QuizQuestionWrapper>(quizQuestionWrapperListCopy);
		
		int cnt = 0;

		List<QuizQuestion> quizQuestionList = new List<QuizQuestion>();

		// E.g. difficulty 1, scene "Palazzo Thun", count 5: wrappers of other scenes are skipped
		// and the loop stops at the fifth Thun match; with count 12 it walks the whole copy and
		// returns all 9.
		foreach(QuizQuestionWrapper quizQuestionWrapper in quizQuestionWrapperListCopy) {
			
			if(quizQuestionWrapper.getDifficulty() == difficulty && quizQuestionWrapper.getSceneName().Equals(sceneName)) {
				
				quizQuestionList.Add(quizQuestionWrapper.getQuizQuestion());
				
				cnt++;

				// cnt counts matches only, not wrappers visited.
				if(cnt == count)
					break;
				
			}
			
		}

		return quizQuestionList;

	}

	/// <summary>
	/// Pairs a parsed question with the difficulty and scene name used for filtering; the fields
	/// are set only in the constructor and exposed through getters alone.
	/// </summary>
	private class QuizQuestionWrapper {

		private int difficulty;

		private string sceneName;

		private QuizQuestion quizQuestion;

		public QuizQuestionWrapper(int d, string sn, QuizQuestion qq) {

			difficulty = d;

			sceneName = sn;

			quizQuestion = qq;

		}

		public int getDifficulty() {

			return difficulty;

		}

		public string getSceneName() {

			return sceneName;

		}

		public QuizQuestion getQuizQuestion() {

			return quizQuestion;

		}
			
	}
	
}
