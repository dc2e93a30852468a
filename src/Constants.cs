/*
 * Holds the game's shared settings: scene names, per-scene audio volumes, per-portal distances and
 * the Italian text shown in dialogs. Every per-scene table is keyed by the scene-name constants,
 * which other code compares with SceneManager.GetActiveScene().name, so a renamed scene must be
 * renamed here too or its lookups miss. The Mappa scene appears in both volume tables but in none
 * of the place-name or quiz-text tables. The intro text and QUIZ_DIALOG_COMMON_TEXT use italic
 * rich-text markup, and the common quiz text starts with four line breaks.
 */
using System.Collections.Generic;

/// <summary>
/// AudioManager reads the two audio tables: main-source volumes range from 0.22 to 1.00, and only
/// Castello Buonconsiglio (0.65) and Cattedrale San Vigilio (0.50) have a nonzero wind volume.
/// AUDIO_TONE_DOWN_RATIO multiplies both volumes when a scene is toned down. In the place-name
/// table, four scenes map to their own name, while the Chiesa and Vescovo scenes map to a different
/// place string. The quiz info table holds the same sentence for all six places.
/// </summary>
public static class Constants
{
    // values
    public const string SAVED_DATA_FILE_PATH = "/tridentum.dat";

    /**
     * input param to set when the user press a button for a short or a long period
     */
    public const float USER_INPUT_SHORT_LONG_PRESS_DIVIDE = 0.50f;

    /**
     * ratio to use to calculate the total amount of sound when toning it down
     */
    public const float AUDIO_TONE_DOWN_RATIO = 0.3f;

    /**
     * max number of questions for the quiz
     */
    public const int QUIZ_QUESTIONS_NUMBER = 5;

    /**
     * other messages
     */
    // welcome message
    public const string MAPPA_INTRO_TEXT = "Ben arrivato! Luoghi incantati ti attendono!\n\nEsplora la mappa e scova le porte d'accesso alle meraviglie di Tridentum. Le troverai lì, dove la loro presenza è a dir poco scontata.\nUn consiglio: consulta le statistiche di gioco (in alto a destra).\n\nBuona fortuna!\n\n\n\n<i>(La mappa può essere ruotata per acquisire maggiore campo visivo)</i>";
    // scopri portale message
    public const string MAPPA_PORTAL_HINT_TEXT = "Questo luogo mi è familiare...\nNon penso sia un caso, continua a cercare...";
    // quiz dialog common
    public const string QUIZ_DIALOG_COMMON_TEXT = "\n\n\n\n<i>Vuoi proseguire?</i>";

    /**
     * scenes constants
     */
    public const string MAPPA_SCENE_NAME = "Mappa";
    /// <summary>
    /// Each of these six strings must equal the scene's name as reported by the active scene,
    /// because lookups and switches compare against them exactly; together with Mappa they form the
    /// seven keys of both volume tables.
    /// </summary>
    public const string CASTELLO_BUONCONSIGLIO_SCENE_NAME = "Castello Buonconsiglio";
    public const string CATTEDRALE_SAN_VIGILIO_SCENE_NAME = "Cattedrale San Vigilio";
    /// <summary>
    /// In DECODE_SCENE_NAME_PLACE_NAME this scene is shown under the shorter place name "Chiesa San
    /// Pietro".
    /// </summary>
    public const string CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME = "Chiesa San Pietro e Paolo";
    public const string PALAZZO_PRETORIO_SCENE_NAME = "Palazzo Pretorio";
    /// <summary>
    /// In DECODE_SCENE_NAME_PLACE_NAME this scene is shown as Piazza Fiera.
    /// </summary>
    public const string PALAZZO_VESCOVO_SCENE_NAME = "Palazzo Vescovo";
    public const string PALAZZO_THUN_SCENE_NAME = "Palazzo Thun";

    /**
     * keys for game object maps
     */
    // for each tag: portal name once entered, distance for exiting interaction
    public static readonly Dictionary<string, float> DECODE_PORTAL_DISTANCE = new Dictionary<string, float>
    {
        {"Portale Castello Buonconsiglio", 2.30f},
        {"Portale Cattedrale San Vigilio", 2.00f},
        {"Portale Chiesa San Pietro e Paolo", 1.80f},
        {"Portale Palazzo Pretorio", 1.50f},
        {"Portale Palazzo Vescovo", 1.80f},
        {"Portale Palazzo Thun", 1.60f}
    };

    /// <summary>
    /// This table uses the same portal tags as DECODE_PORTAL_DISTANCE, and each hint distance here
    /// is larger than that portal's entry there: for example, 3.20 against 2.30 for Castello
    /// Buonconsiglio and 3.00 against 1.60 for Palazzo Thun.
    /// </summary>
    public static readonly Dictionary<string, float> DECODE_PORTAL_HINT_DISTANCE = new Dictionary<string, float>
    {
        {"Portale Castello Buonconsiglio", 3.20f},
        {"Portale Cattedrale San Vigilio", 2.50f},
        {"Portale Chiesa San Pietro e Paolo", 3.00f},
        {"Portale Palazzo Pretorio", 2.50f},
        {"Portale Palazzo Vescovo", 3.00f},
        {"Portale Palazzo Thun", 3.00f}
    };

    // audio volume of the current scene
    public static readonly Dictionary<string, float> DECODE_SCENE_NAME_AUDIO_VOLUME = new Dictionary<string, float>
    {
        {MAPPA_SCENE_NAME, 0.22f},
        {CASTELLO_BUONCONSIGLIO_SCENE_NAME, 0.28f},
        {CATTEDRALE_SAN_VIGILIO_SCENE_NAME, 0.22f},
        {CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME, 0.85f},
        {PALAZZO_PRETORIO_SCENE_NAME, 0.30f},
        {PALAZZO_VESCOVO_SCENE_NAME, 0.23f},
        {PALAZZO_THUN_SCENE_NAME, 1.00f}
    };

    // wind volume of the current scene
    public static readonly Dictionary<string, float> DECODE_SCENE_NAME_WIND_VOLUME = new Dictionary<string, float>
    {
        {MAPPA_SCENE_NAME, 0.00f},
        {CASTELLO_BUONCONSIGLIO_SCENE_NAME, 0.65f},
        {CATTEDRALE_SAN_VIGILIO_SCENE_NAME, 0.50f},
        {CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME, 0.00f},
        {PALAZZO_PRETORIO_SCENE_NAME, 0.00f},
        {PALAZZO_VESCOVO_SCENE_NAME, 0.00f},
        {PALAZZO_THUN_SCENE_NAME, 0.00f}
    };

    // map scene name with the correct place name
    public static readonly Dictionary<string, string> DECODE_SCENE_NAME_PLACE_NAME = new Dictionary<string, string>
    {
        {CASTELLO_BUONCONSIGLIO_SCENE_NAME, CASTELLO_BUONCONSIGLIO_SCENE_NAME},
        {CATTEDRALE_SAN_VIGILIO_SCENE_NAME, CATTEDRALE_SAN_VIGILIO_SCENE_NAME},
        {CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME, "Chiesa San Pietro"},
        {PALAZZO_PRETORIO_SCENE_NAME, PALAZZO_PRETORIO_SCENE_NAME},
        {PALAZZO_VESCOVO_SCENE_NAME, "Piazza Fiera"},
        {PALAZZO_THUN_SCENE_NAME, PALAZZO_THUN_SCENE_NAME}
    };

    // dialog message displayed for each quiz
    public static readonly Dictionary<string, string> DECODE_SCENE_NAME_QUIZ_DIALOG_TEXT = new Dictionary<string, string>
    {
        {CASTELLO_BUONCONSIGLIO_SCENE_NAME, "Eccoti finalmente! Ti stavo aspettando! Benvenuto al Castello del Buonconsiglio!\n\nAdorabile perturbazione, non trovi? Affascinante come il riflesso del fulmine tinga il castello di intrigante bellezza mentre il tuono riecheggia tenebroso nella valle.\n\nFitto, troppo fitto per non essere percepito. Lo senti vero? Senti anche tu profumo di mistero? Ma certo che sì, come potrebbe essere altrimenti?!\n\nOrbene, bando alle ciance, procediamo! Sarai interrogato. L'argomento?! Il castello e la sua storia."},
        {CATTEDRALE_SAN_VIGILIO_SCENE_NAME, "Incantevole, vero? La Cattedrale di San Vigilio intendo. I colori dell'autunno la accarezzano mentre il tramonto la veste di rosa. L'inesorabile scorrere del tempo viene scandito dai vigorosi rintocchi delle sue campane.\n\nSenti, senti come i pensieri si fanno profondi. Profondi sì, ma al contempo leggeri. Qui è infatti possibile trovare conforto dalla superficialità del quotidiano.\n\nMa veniamo a noi... Conosci il Duomo di Trento e la sua storia? Bene, dimostralo!"},
        {CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME, "Ammira! Accade di rado. Stai per assistere a qualcosa di straordinario! Guarda, guarda come impallidisce alla vista della Luna. Bianca, sempre più bianca. Pura, sempre più pura. E' la Chiesa di San Pietro. Nemmeno questo gelido vento riesce a rompere l'incanto che pervade l'animo di chi assiste a questo suggestivo fenomeno.\n\nAhimè, il tempo divora tutto, anche la memoria. Aiutami a ricordare la chiesa e la sua storia."},
        {PALAZZO_PRETORIO_SCENE_NAME, "Un nuovo giorno, un nuovo inizio. Mi chiedo: \"E' il chiarore dell'alba a persuadere gli uccelli al canto oppure è proprio il loro cantare a far levare il sole?\". \"Questa non è una disgiunzione necessariamente esclusiva!\", mi rispondo... O meglio, questo è ciò che mi piace pensare.\n\nEccoli lì, da secoli avvolti in un maestoso abbraccio. Testimoni di innumerevoli nuovi inizi, custodi di Piazza Duomo, sono: Palazzo Pretorio e la Torre di Piazza.\n\nUn quiz! Ecco la soluzione! Preparati perchè, tu, sarai l'interrogato."},
        {PALAZZO_VESCOVO_SCENE_NAME, "Neve, neve, ancora neve! Fiocco dopo fiocco dentro noi si fa strada per destare le nostre più autentiche emozioni. Fiocco dopo fiocco sulla piazza si adagia per avvolgere tutto in un bianco abbraccio.\n\nAntico luogo di incontro, di scambio, di confronto. Come vedi, in occasione delle festività natalizie, Piazza Fiera si veste d'incanto.\n\nUn quesito, quattro opzioni, una possibilità. Ti senti pronto? Bene, procediamo!"},
        {PALAZZO_THUN_SCENE_NAME,"SHHHH! Silenzio! Non li spaventare! Rispondono al richiamo delle stelle. Creature affascinanti, i grilli, il loro canto accompagna gli astri verso luoghi lontani.\n\nUn'ipnotica danza. Le stanze di Palazzo Thun si illuminano e precipitano nell'ombra come stelle al passaggio delle nuvole.\n\nLo senti? Queste mura trasudano storia. Ricordiamola insieme."}
    };

    // displayed at the bottom of result dialog
    public static readonly Dictionary<string, string> DECODE_SCENE_NAME_QUIZ_INFO_TEXT = new Dictionary<string, string>
    {
        {CASTELLO_BUONCONSIGLIO_SCENE_NAME, "Ancora qui?! Su, su, non attendere oltre! Altre meraviglie ti aspettano!"},
        {CATTEDRALE_SAN_VIGILIO_SCENE_NAME, "Ancora qui?! Su, su, non attendere oltre! Altre meraviglie ti aspettano!"},
        {CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME, "Ancora qui?! Su, su, non attendere oltre! Altre meraviglie ti aspettano!"},
        {PALAZZO_PRETORIO_SCENE_NAME, "Ancora qui?! Su, su, non attendere oltre! Altre meraviglie ti aspettano!"},
        {PALAZZO_VESCOVO_SCENE_NAME, "Ancora qui?! Su, su, non attendere oltre! Altre meraviglie ti aspettano!"},
        {PALAZZO_THUN_SCENE_NAME, "Ancora qui?! Su, su, non attendere oltre! Altre meraviglie ti aspettano!"}
    };
}
