/*
 * Supplies localized text for a spreadsheet-based analysis tool from two sources: fixed warning
 * messages held in code, and words, sheet names and formula fragments looked up in the
 * LanguageData table of the data set returned by DBManager. Every member is static, and the
 * methods share one field, sLanguage. languageExist or setCommonLanguage (through
 * returnErrorMessage) set it, and translateWordWithId and the translation search read it as a
 * column name, so a language must be chosen before translating. Translating by English text first
 * searches the English column; on a miss it falls back through trimming, splitting on '-' or
 * spaces, and sheet-name replacement around '!', each of which calls back into the search.
 * Separately, placeThousandSeparator rewrites number text into the current culture's format and
 * unformatValue turns prefix-tagged stored strings into typed values.
 */
using System;
using System.Collections.Generic;
using ProjectForm.Model.Database;
using ProjectForm.Model.Data;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

namespace ProjectForm.Model.Tools
{
    /// <summary>
    /// The class has no instance fields. The single object from getInstance therefore carries no
    /// state, and the choice of language lives only in the static sLanguage field.
    /// </summary>
    public class LanguageTool
    {
        /// <summary>
        /// Fallback language name. It is also used as a column name in LanguageData, as the first
        /// column of sErrorMessages and as a key in both message dictionaries, so changing it
        /// changes all of those lookups at once.
        /// </summary>
        public const string STR_DEFAULT_LANGUAGE = "English";
        /// <summary>
        /// Must equal the number of columns in sErrorMessages. returnErrorMessage and
        /// setCommonLanguage index row 0 from 0 up to this value minus one, so a larger value would
        /// read past the array.
        /// </summary>
        private const int INT_NUMBER_OF_LANGUAGE = 26;
        /// <summary>
        /// Stays null until the first call to getInstance creates it.
        /// </summary>
        private static LanguageTool theInstance;
        /// <summary>
        /// Maps a language name to its incompatible-project message. It is filled on the first call
        /// to GetWrongRETFormatMsg while still empty. Keys use the default comparer, so they match
        /// exactly and case-sensitively.
        /// </summary>
        private static Dictionary<string,string> WrongRETFormatMsg = new Dictionary<string,string>();
        /// <summary>
        /// Filled the same way as WrongRETFormatMsg, but by GetMacroNotEnabledMsg, and holds the
        /// macro warning.
        /// </summary>
        private static Dictionary<string,string> MacroNotEnabledMsg = new Dictionary<string,string>();
        /// <summary>
        /// Current language shared by all static methods and used as a LanguageData column name. It
        /// starts empty; returnErrorMessage turns empty into English. It must name an existing
        /// column before translateWordWithId or the search in translateWordWithAnotherWord reads
        /// it.
        /// </summary>
        private static string sLanguage = "";
        /// <summary>
        /// Ids of sheet names in LanguageData. translateFormulasWithSheetNameIn tries them in this
        /// order and stops at the first one found, so the order decides which name wins when a text
        /// holds more than one.
        /// </summary>
        private static string[] sSheetNameId = new string[] { "start", "loadNet", "energyModel", "costAnalysis", "emisAnaly", "finAnalysis", "riskAnalysis", "model", "tools", "window", "sheet1", "sheet2", "sheet3" };
        /// <summary>
        /// Row 0 holds language names and row 1 the missing-database message. Each message sits in
        /// the same column as its language name; for example, column 2 pairs "French" with the
        /// French text. Lookups compare names ignoring case.
        /// </summary>
        private static string[,] sErrorMessages = 
                    {{STR_DEFAULT_LANGUAGE,"Arabic" ,"French", "German", "Hindi", "Italian", "Japanese", "Korean", "Chinese", "Polish", "Portuguese", "Russian", "Spanish", "Bengali", "Danish", "Dutch", "Finnish", "Greek", "Swedish", "Telugu", "Romanian", "Hungarian", "Bulgarian", "Czech", "Croatian", "Farsi"},
					{"The database file could not be found in the following folder. Please enter the correct location of the file:","لا يمكن وجود ملفات المعطيات الأساسية في المجلد الآتي تفضلوا بإدخال المكان الصحيح لوجودها", "Impossible de trouver les fichiers de la base de données dans le répertoire suivant. Veuillez entrer l'endroit où se trouve le fichier :", "Die Datenbank-Datei kann im folgenden Ordner nicht gefunden werden. Bitte geben Sie den korrekten Ort der Datei an.", "यह डाटाबेस फाइल निम्नलिखित फोल्डर में उपलब्ध नहीं है, कृपया फाइल की सही स्थिति दर्ज करें।", "Impossibile trovare il file del database nella seguente cartella. Inserire per favore la posizione corretta del file", "次のフォルダーにデータベースファイルが見つからない場合、ファイルの正しい場所を入力して下さい。", "아래 폴더에는 해당 데이터베이스 파일이 없습니다. 파일 위치를 올바로 지정하십시오.", "以下的文件夹没有这个数据库文件。请输入文件的正确位置：", "W podanym katalogu nie można znaleźć bazy danych. Proszę podać właściwą lokalizację.", "O arquivo com banco de dados não pode ser encontrado na pasta que se segue. Por favor entre com a localização correta do arquivo:", "Невозможно найти файл базы данных в этой папке. Введите правильный путь к файлу:", "El archivo de la base de datos podría no encontrarse en el siguiente directorio. Por favor ingrese la ubicación correcta del archivo:", "নিম্নলিখিত ফোল্ডারে ডেটাবেস ফাইল পাওয়া গেল না। দয়া করে সঠিক স্থান টাইপ করুন। ", "Databasen kunne ikke findes i den følgende mappe. Indtast korrekt sti", "De database kon niet gevonden worden in de volgende map. Voer de juiste plaats van het bestand in:", "Tietokantatiedostoa ei löydy annetusta hakemistosta. Anna oikea hakemisto:", "Η βάση δεδομένων δεν ήταν δυνατό να ανευρεθεί σε αυτό τον φάκελο. Παρακαλούμε να εισάγετε τη σωστή τοποθεσία του αρχείου:", "Databasfilen kunde inte återfinnas i den följande mappen. Var god ange den korrekta placeringen av filen.", "దిగువ ఫోల్డర్ లో డాటాబేస్ ఫైల్ కనబడలేదు. ఫైల్ యొక్క సరియైన ప్రదేశాన్ని దయచేసి ఎంటర్ చేయండి.", "Fişa cu baza de date nu poate fi găsită în următorul fişier. Introduceţi locaţia corectă a fişierului:", "Az adatbázis fájl nem található a következő mappában. Adja meg a fájl helyét:", "Файлат с базата данни не бе намерен в указаната папка. Моля въведете правилното местоположение на файла:", "Soubor databáze nebyl v zadaném adresáři nalezen. Prosím zadejte správné umístění souboru:", "Baza podataka nije pronađena u sljedećoj mapi. Molimo unesite ispravnu lokaciju datoteke:", "فایل پایگاه داده\u200Cها در پوشه زیر پیدا نشد- لطفاً محل درست پوشه را وارد کنید "}};
        /// <summary>
        /// Private, so an instance can only come from getInstance.
        /// </summary>
        private LanguageTool()
        {

        }

        /// <summary>
        /// Lazily creates the shared instance on the first call and returns the same object
        /// afterwards.
        /// </summary>
        public static LanguageTool getInstance()
        {
            if (theInstance == null)
                theInstance = new LanguageTool();
            return theInstance;
        }

        /// <summary>
        /// Returns the incompatible-project warning for a language name. The dictionary is filled
        /// only while empty, and later calls only look up. A name with no entry gets the inline
        /// English text at the end, and so does a known name in other case such as "french",
        /// because the key match is case-sensitive.
        /// </summary>
        public static string GetWrongRETFormatMsg(string language)
        {
            // Count is zero only before the first fill, because nothing removes entries. Add
            // throws on a repeated key, so each language may appear only once in this block.
            if (WrongRETFormatMsg.Count == 0)
            {
                WrongRETFormatMsg.Add(STR_DEFAULT_LANGUAGE, "This project is incompatible.To update to the latest version, please download RETScreen software from the Website (http://www.downloads.example).");
                WrongRETFormatMsg.Add("French", "Ce projet est incompatible. Pour mettre à jour le logiciel, vous devez télécharger l'installation complète à partir du site Web (http://www.downloads.example).");
                WrongRETFormatMsg.Add("German", "Dieses Projekt ist inkompatibel.Um ein Update der letzten Version durchzuführen, laden Sie bitte die RETScreen-Software von der Internetseite (http://www.downloads.example) herunter.");
                WrongRETFormatMsg.Add("Italian", "Questo progetto è incompatibile.Per aggiornare all'ultima versione, scaricare il software RETScreen dal sito web http://www.downloads.example.");
                WrongRETFormatMsg.Add("Japanese", "このプロジェクトは互換性がありません最新のバージョンにアップデートする為に，RETScreen softwareをhttp://www.downloads.exampleのウエブサイトからダウンロードしてください。");
                WrongRETFormatMsg.Add("Korean", "이 프로젝트는 호환되지 않습니다.최신 버젼의 업데이트를 위하여 RETScreen 소프트웨어를 http://www.downloads.example에서 다운로드 하십시요.");
                WrongRETFormatMsg.Add("Chinese", "该项目是不协调的。要更新至最新版本，请从http://www.downloads.example 网站下载RETScreen软件。");
                WrongRETFormatMsg.Add("Polish", "Ten projekt jest niezgodny.W celu uzyskania ostatniej aktualnej wersji programu, proszę pobrać oprogramowanie RETScreen ze strony internetowej (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Danish", "Projektet er inkompatibelt.For at opdatere til den nyeste version skal du downloade RETScreen softwaren fra webstedet (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Dutch", "Dit project is niet compatibelOm tot de laatste versie bij te werken, download de RETScreen-software van de website (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Finnish", "Tämä projekti sisältää ristiriitaista tietoaPäivittääksesi viimeiseen versioon, lataa se sivuilta  (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Greek", "Αυτό το σχέδιο είναι μη συμβατό.Για ενημέρωση στην τελευταία έκδοση, παρακαλώ κάνετε λήψη του λογισμικού RETScreen από τoν Ιστότοπο (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Swedish", "Detta projekt är icke-kompeatibeltFör att uppdatera till den senaste versionen, ladda ner RETScreen-programmet från webbplatsen (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Hungarian", "Ez a projekt nem kompatibilis.A legfrisebb verzióra való frissítéshez töltse le a RETScreen szoftvert a weboldalról (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Croatian", "Projekt nije kompatibilan.Radi nadogradnje na najnoviju verziju, molimo vas preuzmite softver RETScreen na web stranici (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Czech", "Tento projekt je nekompatibilní. Pro aktualizaci poslední verze stáhněte, prosím, RETScreenz webovské stránky (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Turkish", "Bu proje uyumsuzdur.En yeni sürüme güncellemek için lütfen web sitesinden (http://www.downloads.example) RETScreen yazılımını indirin.");
                WrongRETFormatMsg.Add("Tagalog", "Hindi nakaayon ang proyektong ito.Upang i-update ang pinakabagon bersiyon, mangyaring i-download ang RETScreen software mula sa Website (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Thai", "โครงการนี้เทียบเคียงกันไม่ได้เพื่ออัพเดทเป็นเวอร์ชั่นล่าสุด กรุณาดาวน์โหลดซอฟต์แวร์ RETScreen จากเว็บไซต์ (http://www.downloads.example)");
                WrongRETFormatMsg.Add("Serbian", "Ovaj projekat je nekompatibilan.Da biste obnovili verziju, snimite softver RETScreen sa Web sajta (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Urdu", "یہ منصوبہ ناموافق ہے۔حالیہ ترین ورزن سے تازہ کرنے کے لئے، براہ کرم ویب سائٹ (http://www.downloads.example) سے RETScreen سافٹ ویئر ڈاؤن لوڈ کریں۔");
                WrongRETFormatMsg.Add("Swahili", "Mradi hauingiliani.Kupata toleo jipya zaidi, tafadhali pakua RETScreen kutoka tovuti ya (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Vietnamese", "Dự án này không phù hợpĐể cập nhật phiên bản mới nhất, vui lòng tải xuống phần mềm RETScreen từ trang (http://www.downloads.example).");
                WrongRETFormatMsg.Add("Ukranian", "Цей проект несумісний.Щоб оновити останню версію, будь-ласка завантажте програмне забезпечення RETScreen з сайту (http://www.downloads.example).");
            }
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for an absent
            // key.
            if (WrongRETFormatMsg.ContainsKey(language))
                return WrongRETFormatMsg[language];
            else
                return "This project is incompatible. To update to the latest version, please download RETScreen software from the Website (http://www.downloads.example).";
        }

        /// <summary>
        /// Returns the macro warning for a language name, built the same way as
        /// GetWrongRETFormatMsg. The table is filled once on first use, lookup needs the exact key
        /// with matching case, and any language without an entry gets English text. Each message is
        /// two paragraphs joined by two Environment.NewLine values, which leaves a blank line
        /// between them.
        /// </summary>
        public static string GetMacroNotEnabledMsg(string language)
        {
            // Filled only while empty. A repeated key in this block would make Add throw on the
            // first call.
            if (MacroNotEnabledMsg.Count == 0)
            {
                MacroNotEnabledMsg.Add(STR_DEFAULT_LANGUAGE , "The RETScreen software uses Microsoft Excel macros. Due to macro security settings on some computers you might have to \"enable macros\" when opening the RETScreen file in Excel." + System.Environment.NewLine + System.Environment.NewLine + "In addition, on some computers, the Macro Security Level in Excel is automatically set to \"very high.\" In this case, you will have to re-set the security level to \"medium\" or \"high\" by using the \"Tools, Macro, Security...\" menu selection before using RETScreen. Otherwise, the software will not function properly.");
                MacroNotEnabledMsg.Add("French" , "Le logiciel RETScreen utilise des macros. Dû aux paramètres de sécurité de certains ordinateurs, vous aurez probablement à \"activer les macros\" lors de l'ouverture du fichier RETScreen dans Excel." + System.Environment.NewLine + System.Environment.NewLine + "De plus, sur certains ordinateurs, le niveau de sécurité des macros sélectionné par défaut est \"très élevé\". Dans ce cas, vous devrez sélectionner le niveau de sécurité \"moyen\" ou \"élevé\" à partir du menu d'Excel \"Outils, Macro, Sécurité...\" avant d'utiliser RETScreen. Ainsi, le logiciel fonctionnera correctement.");
                MacroNotEnabledMsg.Add("German" , "Die RETScreen Software benutzt Microsoft Excel Makros. Aufgrund von Makro-Sicherheitseinstellungen auf manchen Computern müssen Sie möglicherweise \"Makros aktivieren\" wenn Sie die RETScreen-Datei in Excel öffnen." + System.Environment.NewLine + System.Environment.NewLine + "Zusätzlich ist die Sicherheitsstufe für Makros in Excel häufig auf \"sehr hoch\" gesetzt. In diesem Fall müssen Sie die Sicherheitsstufe auf \"mittel\" oder \"hoch\" setzen, bevor sie RETScreen benutzen. Wählen Sie dazu in der Menüauswahl \"Extras, Makros, Sicherheit...\". Ansonsten funktioniert die Software nicht einwandfrei.");
                MacroNotEnabledMsg.Add("Italian" , "Il software RETScreen utilizza le macro di Microsoft Excel. In base alle impostazioni di sicurezza delle macro, potrebbe essere necessario un \"abilita macro\" all'apertura del file RETScreen con Excel." + System.Environment.NewLine + System.Environment.NewLine + "Inoltre, in alcuni computer, il livello di protezione macro di Excel potrebbe essere impostato su \"Molto Elevata\". In questo caso, affinché RETScreen funzioni correttamente, devi reimpostare il livello di sicurezza su \"Media\" o su \"Elevata\" utilizzando il menu \"Strumenti, Macro, Protezione\" di Excel prima di utilizzare RETScreen.");
                MacroNotEnabledMsg.Add("Japanese" , "RETScreenソフトウェアはMicrosoft Excelのマクロを使用しています。マクロのセキュリティーにより、コンピュータによってはRETScreenファイルのエクセル開始時に「マクロを有効」にしなければならない場合があります。" + System.Environment.NewLine + System.Environment.NewLine + "さらに、コンピュータによってはエクセルのマクロセキュリティレベルが自動的に「高（H)」となっているのを、この場合RETScreenを使う前に、「ツール、マクロ、セキュリティ・・・」メニュー選択で「中（M)」にリセットしなければなりません。そうしないとソフトウェアが正常に動作しません。");
                MacroNotEnabledMsg.Add("Korean" , "RETSctreen소프트웨어는 마이크로소프트 엑셀의 매크로를 사용하고 있습니다. 사용 컴퓨터의 매크로 보안 섿팅에 따라 프로그램을 개시할 때 매크로 관련 질문이 나올 수 있는데 이 때 \"매크로 포함(E)\"이라고 답해야 정상 작동됩니다." + System.Environment.NewLine + System.Environment.NewLine + "또한 몇몇 컴퓨터에서는 엑셀내 매크로 보안 수준이 \"매우 높음\"으로 자동 설정되어 있다. 이 경우 RETScreen을 사용하기 전에 \"도구, 매크로, 보안...\" 메뉴를 사용함으로서 보안수준을 \"보통\" 혹은 \"높음\"으로 재설정해야 한다. 그렇지 않으면 프로그램이 정상 작동하지 않을 것입니다.");
                MacroNotEnabledMsg.Add("Chinese" , "RETScreen软件使用Microsoft Excel宏程序。由于部分电脑中的宏安全性设置，您在用Excel打开RETScreen文档时，可能需要“启用宏”。" + System.Environment.NewLine + System.Environment.NewLine + "另外，部分电脑中的Excel程序的宏安全性被自动设置为“特高”。在这种情况下，使用RETScreen之前您需要通过选择“工具－宏－安全性…\"菜单将其重新设置为“高“或“中”，否则本软件将不能正常运行。");
                MacroNotEnabledMsg.Add("Polish" , "Program RETScreen używa makr programu Microsoft Excel. Ze względu na ustawienia opcji bezpieczeństwa, na niektórych komputerach, trzeba użyć opcji \"włącz makra\" w trakcie uruchamiania plików RETScreen w programie Excel." + System.Environment.NewLine + System.Environment.NewLine + "Dodatkowo, na niektórych komputerach w programie Excel może być ustawiony \"wysoki poziom\" zabezpieczenia makr. W takim przypadku, przed uruchomieniem programu RETScreen koniecznym jest, dla poprawnej pracy programu, ustawienie poziomu zabezpieczeń na \"średni\" lub \"niski\" w \"Narzędzia, Makro, Zabezpieczenia...\".");
                MacroNotEnabledMsg.Add("Portuguese" , "O software RETScreen utiliza macros do Excel. Devido aos parâmetros de segurança de macros definidos em alguns computadores, você poderá ter que habilitar macros quando abrir o arquivo RETScreen no Excel." + System.Environment.NewLine + System.Environment.NewLine + "Além disso, em alguns computadores, o nível de segurança de macros do Excel é automaticamente definido como \"muito alto\" . Neste caso você terá que redefinir o nível de segurança para \"médio\" ou \"alto\" usando o Menu em \"Ferramentas, Macro, Nível de segurança...\" antes de usar o RETScreen. Caso isto não seja feito o software não funcionará corretamente.");
                MacroNotEnabledMsg.Add("Russian" , "Программа RETScreen использует макросы Microsoft Excel. Из-за настроек безопасности на некоторых компьютерах возможно придется нажать опцию \"Не отключать макросы\" при запуске файлов RETScreen в Excel." + System.Environment.NewLine + System.Environment.NewLine + "Кроме того, на некоторых компьютерах уровень безопасности на макросы автоматически настроен на \"очень высокий\". В этом случае прежде чем использовать RETscreen, следует изменить настройки уровня безопасности на \"средний\" или \"высокий\" путем входа в меню \"Сервис, Макрос, Безопасность...\". Иначе программа будет работать неправильно. ");
                MacroNotEnabledMsg.Add("Spanish" , "El software RETScreen utiliza macros de Microsoft Excel. Debido a los ajustes de seguridad de macros en algunas computadoras, usted podría tener que \"habilitar macros\" cuando abra el archivo Excel de RETScreen." + System.Environment.NewLine + System.Environment.NewLine + "Además, en algunas computadoras, el Nivel de Macro Seguridad en Excel se ajusta automáticamente a \"muy alto\". En este caso, usted tendrá que volver a ajustar el nivel de seguridad a \"medio\" o \"alto\" utilizando la selección del menú \"Herramientas, Macro, Seguridad...\" antes de utilizar el RETScreen. En caso contrario, el software no funcionará como es debido.");
                MacroNotEnabledMsg.Add("Danish" , "RETScreen-software anvender Microsoft Excel makroer. På grund af sikkerhedsindstillinger på nogle computere er det måske nødvendigt at \"Aktivere makroer\", når RETScreen-filen åbnes i Excel." + System.Environment.NewLine + System.Environment.NewLine + "Desuden er makro-sikkerhedsniveauet på nogle computere automatisk sat til \"meget høj\". Hvis dette er tilfældet er det nødvendigt at ændre sikkerhedsniveauet til \"middel\" eller \"høj\" ved hjælp af \"Funktionner, Makro, Sikkerhed\"-menuen før RETScreen anvendes. Ellers fungerer softwaren ikke rigtigt.");
                MacroNotEnabledMsg.Add("Dutch" , "De RETScreen software gebruikt macro's van Microsoft Excel. Vanwege macro beveilingsinstellingen op sommige computers moet u misschien op \"Macro's inschakelen\" klikken als u het RETScreen bestand in Excel opent." + System.Environment.NewLine + System.Environment.NewLine + "Daarnaast is op sommige computers het macro beveiligingsniveau in Excel automatisch op \"heel hoog\" gezet. In dit geval, moet u het beveiligingsniveau instellen op \"gemiddeld\" of \"hoog\" door het keuzemenu \"Extra, Macro, Beveiliging...\" te gebruiken voordat u RETScreen gaat starten. Anders zal de software niet goed werken.");
                MacroNotEnabledMsg.Add("Finnish" , "RETScreen ohjelmisto käyttää MS Excel makroja. Makrojen suojausasetusten vuoksi joissakin tietokoneissa tulee makrot \"ottaa käyttöön\" avattaessa RETScreen tiedosto MS Excelissä." + System.Environment.NewLine + System.Environment.NewLine + "Joissakin tietokoneissa on Makrojen suojaus-taso MS Excelissä asetettu tasolle \"hyvin korkea\". Tässä tapauksessa tulee suojaus asettaa tasolle \"normaali\" tai \"korkea\" valikosta \"Työkalut - Makrot - Suojaustasot\" ennen RETScreen ohjelman käyttöä. Ilman muutoksia ei ohjelma toimi oikein.");
                MacroNotEnabledMsg.Add("Greek" , "Το λογισμικό RETScreen χρησιμοποιεί μακροεντολές του Microsoft Excell. Λόγω προδιαγραφών ασφάλειας των μακροεντολών σε κάποιους υπολογιστές πιθανώς να πρέπει να γίνει \"ενεργοποίηση μακροεντολών\" κατά το άνοιγμα ενός αρχείου RETScreen στο Excell." + System.Environment.NewLine + System.Environment.NewLine + "Επιπλέον, σε κάποιους υπολογιστές, το επίπεδο ασφαλείας Μακροεντολών στο Excel, έχει αυτομάτως ρυθμιστεί \"πολύ υψηλό\". Σε αυτή την περίπτωση, θα χρειαστεί να επανα-ρυθμίσετε το επίπεδο ασφαλείας σε \"μέτριο\" ή \"υψηλό\" με τη χρήση της επιλογής μενού \"Εργαλεία, Μακροεντολές, Ασφάλεια...\", πριν τη χρήση του RETScreen. Διαφορετικά, το λογισμικό δεν θα λειτουργήσει σωστά.");
                MacroNotEnabledMsg.Add("Swedish" , "Programvaran RETScreen använder makron. Beroende på vilka säkerhetsinställningar för makron som Ni har i Er dator, kan det bli nödvändigt att aktivera makron när Ni öppnar RETScreen -filen i Excel." + System.Environment.NewLine + System.Environment.NewLine + "I vissa datorer sätts säkerhetsnivån för makron i Excel automatiskt till \"mycket hög\". När så är fallet måste Ni återställa säkerhetsnivån till \"medel\" eller \"hög\" genom att använda menyn \"Verktyg, Macro, Säkerhet...\" innan Ni använder RETScreen. Om detta inte görs fungerar inte programmet som det skall.");
                MacroNotEnabledMsg.Add("Romanian" , "Softul RETScreen utilizează Microsoft Excel macro. Datorită setării securităţii, pe unele computere este posibil să fie necesară \"activare macro\" la deschiderea fişierului RETScreen în Excel." + System.Environment.NewLine + System.Environment.NewLine + "Pe unele computere Nivelul de Securitate Macro în Excel este \"ridicat\". În acest caz, trebuie resetat nivelul de securitate la \"mediu\" folosind meniul \"Unelte, Macros, Securitate\" (Tools, Macro, Security), înainte de utilizarea RETScreen. Altfel softul nu va funcţiona corect.");
                MacroNotEnabledMsg.Add("Hungarian" , "A RETScreen szoftver Microsoft Excel makrókat használ. A makrók biztonsági beállításaitól függően néhány számítógépen a RETScreen használata előtt szükséges lehet a makrók futtatásának engedélyezése a RETScreen Excel fájl megnyitásakor. " + System.Environment.NewLine + System.Environment.NewLine + "Továbbá, néhány számítógépen a EXCEL Makró Biztonsági Szint beállítások automatikusan \"nagyon magas\"-ra vannak állítva. Ebben az esetben a RETScreen használata előtt át kell állítani a biztonsági szintet \"közepes\"-re vagy \"magas\"-ra, az \"Eszközök, Makró, Biztonsági beállítások...\" menü útvonalon. Ellenkező esetben a program nem fog megfelelően működni.");
                MacroNotEnabledMsg.Add("Bulgarian" , "Програмата RETScreen използва макроси за Microsoft Еxcel. Заради настройките на макро защитата на някои компютри може да се наложи да се избере опция \"разреши макроси\", когато отваряте RETScreen file в Excel. " + System.Environment.NewLine + System.Environment.NewLine + "В допълнение, на някои компютри нивото на сигурност на макросите в Excel е настроено автоматично на \"много високо\". В този случай преди да използвате RETScreen следва да промените настройките на нивото на безопасност на \"средно\" или \"високо\" като използвате менюто \"Tools, Macro, Security...\". В противен случай програмата няма да работи правилно.");
                MacroNotEnabledMsg.Add("Croatian" , "Softver RETScreen koristi Microsoft Excel makroe. Zbog postavki sigurnosti makroa na nekim računalima možda ćete morati \"omogućiti\" izvršavanje makroa pri otvaranju RETScreenovih datoteka u Excelu" + System.Environment.NewLine + System.Environment.NewLine + "Dodatno, na nekim računalima, razina sigurnosti za makroe u Excelu je automatski postavljena na \"vrlo visoka\". Ako je ovo slučaj, sigurnosna razina treba se promijeniti na \"srednje\" ili \"visoko\" korištenjem menija \"Tools - Macro - Security...\" prije korištenja RETScreena. U protivnom softver neće imati svoju punu funkcionalnost.");
                MacroNotEnabledMsg.Add("Czech" , "Software RETScreen využívá Microsoft Excel Makra. Na základě zabezpečovacích nastavení makra na některých počítačích budete možná muset \"aktivovat makra\", když otevřete databázi RETScreen v Excelu. " + System.Environment.NewLine + System.Environment.NewLine + "Navíc je stupeň zabezpečení pro makra v Excelu často nastaven na \"velmi vysoký\". V tomto případě musíte nastavit stupeň zabezpečení na \"střední\" nebo \"vysoký\" předtím, než použijete RETScreen. Zvolte k tomu ve výběrovém menu \"Nástroje, Makra, Zabezpečení...\". Jinak software nebude fungovat bezchybně.");
                MacroNotEnabledMsg.Add("Turkish" , "RETSCreen yazılımı Microsoft Excel makrolarını kullanmaktadır. Bazı bilgisayarlardaki makro güvenlik ayarlarından dolayı, RETScreen dosyasını Excel'de açarken \"makroları etkinleştirmeniz\" gerekebilir. " + System.Environment.NewLine + System.Environment.NewLine + "Ayrıca, bazı bilgisayarlarda Excel'deki Makro Güvenlik Seviyesi otomatik olarak \"çok yüksek\" olarak ayarlanmıştır. Bu durumda, RETScreen'i kullanmadan önce, \"Araçlar, Makro, Güvenlik...\" menüsünden güvenlik seviyesini \"orta\" veya \"yüksek\" olarak yeniden ayarlamanız gerekecektir. Aksi takdirde, yazılım düzgün çalışmayacaktır. ");
                MacroNotEnabledMsg.Add("Tagalog" , "Ang RETScreen software ay gumagamit ng Microsoft Excel Macros. Dahil sa macro security settings ng ilang kompyuter, baka kailanganning mag-\"enable macros\" kung bubuksan ang RETScreen file sa Excel." + System.Environment.NewLine + System.Environment.NewLine + "At sa ilang kompyuter, ang antas ng Macro Security sa Excel ay otomatikong nasa \"pinakamataas.\" Kung sakali, bago gamitin ang RETScreen, maaring mailagay ito sa \"katamtaman\" o \"mataas\" gamit ang \"Tools, Macro, Security…\" menu upang maging maayos ang takbo ng software.");
                MacroNotEnabledMsg.Add("Thai" , "โปรแกรม RETScreen ใช้ไมโครซอฟท์เอ็กเซลมาโคร เนื่องจากคอมพิวเตอร์บนเครื่องมีการตั้งค่าความปลอดภัยมาโคร ท่านจึงต้องเลือก \"การใช้งานมาโคร\" เมื่อเปิดไฟล์ RETScreen ในโปรแกรมเอ็กเซล" + System.Environment.NewLine + System.Environment.NewLine + "นอกจากนั้น ในคอมพิวเตอร์บางรุ่น ระดับความปลอดภัยแม็คโครในโปรแกรมเอ็กเซลได้ตั้งค่าที่ \"very high\" โดยอัตโนมัติ ในกรณีนี้ ท่านจะต้องตั้งค่าระดับความปลอดภัยใหม่ที่ \"medium\" หรือ \"high\" โดยเลือกเมนู \"Tools, Macro, Security...\" ก่อนการใช้งาน มิฉะนั้นซอฟแวร์จะทำงานไม่สมบูรณ์");
                MacroNotEnabledMsg.Add("Indonesian" , "Perangkat lunak RETScreen menggunakan macros Microsoft Excel. Karena setelan keamanan komputer, mungkin anda harus klik \"perbolehkan macros\" ketika membuka berkas RETScreen di Excel." + System.Environment.NewLine + System.Environment.NewLine + "Pada beberapa komputer, tingkat Pengamanan Makro di Excel secara otomatis diset \"very high\". Maka anda perlu mengatur ulang tingkat pengamanan menjadi \"medium\" atau \"high\" dengan menggunakan menu \"Tools, Macro, Security...\" sebelum menggunakan RETScreen. Jika tidak, perangkat lunak tidak akan beroperasi dgn benar.");
                MacroNotEnabledMsg.Add("Serbian" , "RETSCreen softver koristi Microsoft Excel makroe. Zbog podešavanja sigurnosti makroa na nekim kompjuterima moraćete da omogućite rad sa makroima \"enable macros\" kada otvarate RETScreen fajl u Excel-u." + System.Environment.NewLine + System.Environment.NewLine + "Takođe, na nekim kompjuterima, Macro Security Level u Excel-u je automatski postavljen na \"very high\". U tom slučaju, moraćete da postavite security level na \"medium\" ili \"high\" koristeći \"Tools, Macro, Security...\" meni pre nego što počenete sa korišćenjem RETScreen-a. U suprotnom, softver neće pravilno funkcionisati.");
                MacroNotEnabledMsg.Add("Urdu" , "RETScreen سافٹ ویئر مائکروسافٹ ایکسل میکروز کو استعمال کرتا ہے۔ بعض کمپیوٹر پر میکرو کی حفاظتی ترتیبات کی وجہ سے آپ کو ایکسل میں RETScreen فائل کو کھولنے کے لئے \"میکروز فعال کرنا\" پڑسکتا ہے۔" + System.Environment.NewLine + System.Environment.NewLine + "اس کے علاوہ، بعض کمپیوٹر پر ایکسل میں میکرو کی حفاظتی سطح خود بخود \"بہت اعلی\" میں مرتب ہوجاتی ہے۔ اس حالت میں، آپ کو RETScreen کا استعمال کرنے سے پہلے \"ٹولز، میکرو سیکورٹی۔۔۔\" مینو کے انتخاب کا استعمال کرکے حفاظتی سطح کو \"متوسط\" یا \"اعلی\" میں دوبارہ مرتب کرنا پڑے گا۔ ورنہ سافٹ ٹھیک طرح سے کام نہيں کرے گا۔");
                MacroNotEnabledMsg.Add("Swahili" , "Softiweya ya RETScreen inatumia macros za Microsoft Excel. Kutokana na mpangilio wa ulinzi wa macros baadhi ya kompyuta zinataliwa \"kuwezesha macros\" wakati wa kufungua mafaili ya RETScreen katika Excel." + System.Environment.NewLine + System.Environment.NewLine + "Pia, katika baadhi ya kompyuta kiwango cha ulinzi cha macros katika Excel kimejiweka chenyewe kuwa \"kiko juu sana.\" Katika hali kama hii, utatakiwa kupangilia tena kiwango cha ulinzi kuwa \"cha kati\" au \"cha juu\" kwa kutumia uchaguzi wa \"Nyenzo, Macro, Ulinzi…\"  kabla ya kutumia RETScreen. Vinginevyo softiweya haitafanya kazi vizuri.");
                MacroNotEnabledMsg.Add("Vietnamese" , "Phần mềm RETScreen sử dụng macro Excel Microsoft. Do các tham số an toàn của một số máy tính , có thể bạn khởi động những \"macro\" khi mở tập tin RETScreen bằng Excel." + System.Environment.NewLine + System.Environment.NewLine + "Nhoài ra, trong một số máy tính, mức độ an toàn của macro được thiết lập ở mức \"rất cao\". Trong trường hợp này, bạn phải thiết lập lại mức an toàn ở mức \"trung bình\" hoặc \"cao\" bằng việc sử dụng Menu \"Tool, Macro, Security…\"trước khi sử dụng RETScreen. Nếu không, phần mềm sẽ không hoạt động tốt.");
                MacroNotEnabledMsg.Add("Ukranian" , "Програма RETScreen використовує макроси Microsoft Excel.Через настройки безпеки на деяких комп'ютерах можливо доведеться натиснути опцію \"Не відключати макроси\" під час запуску файлів RETScreen в Excel." + System.Environment.NewLine + System.Environment.NewLine + "Крім того, на деяких комп'ютерах рівень безпеки на макроси в Excel автоматично налаштований на \"дуже високий\". В цьому випадку перед тим як використовувати RETscreen, слід змінити налаштування рівня безпеки на \"середній\" або \"високий \" шляхом входу в меню. В іншому випадку ПЗ не буде працювати належним чином.");
            }
            // The fallback text below equals the English entry, so an unknown language gets the
            // same message as "English".
            if (MacroNotEnabledMsg.ContainsKey (language))
                return MacroNotEnabledMsg[language];
            else
                return "The RETScreen software uses Microsoft Excel macros. Due to macro security settings on some computers you might have to \"enable macros\" when opening the RETScreen file in Excel." + System.Environment.NewLine + System.Environment.NewLine + "In addition, on some computers, the Macro Security Level in Excel is automatically set to \"very high.\" In this case, you will have to re-set the security level to \"medium\" or \"high\" by using the \"Tools, Macro, Security...\" menu selection before using RETScreen. Otherwise, the software will not function properly.";
        }

        /// <summary>
        /// Sets the shared language, then reads the message for it. setCommonLanguage writes
        /// sLanguage, so this call also changes the language used by every later translation, not
        /// just the message returned here. An unlisted name such as "Klingon" stores "English" and
        /// returns the English message.
        /// </summary>
        public static string returnErrorMessage(string sLanguage)
        {
            // Must run first, because the parameterless overload reads only the shared field.
            setCommonLanguage(sLanguage);
            return returnErrorMessage();
        }

        /// <summary>
        /// This function returns an error message corresponding to the language set with setCommonLanguage(sLanguage).
        /// </summary>
        public static string returnErrorMessage()
        {
            // Stays empty when sLanguage names no column of sErrorMessages. That happens when
            // languageExist stored a language listed in the LanguageName table but not in the 26
            // names here, so callers can receive an empty message.
            string sErrorMessage = "";

            // Empty means no language was ever set. English is written into the shared field, so
            // this also fixes the language for later translations.
            if (sLanguage.Equals(""))
                sLanguage = STR_DEFAULT_LANGUAGE;

            // Scans every column without breaking; with distinct names at most one column matches.
            // The comparison ignores case, so "german" finds "German".
            for (int i = 0; i < INT_NUMBER_OF_LANGUAGE; i++)
            {
                if (sErrorMessages[0, i].ToLower().Equals(sLanguage.ToLower()))
                {
                    sErrorMessage = sErrorMessages[1, i];
                }
            }


            // Returns the message from the last matching column, or the empty string when none
            // matched.
            return sErrorMessage;
        }

        /// <summary>
        /// This function sets sLanguage as the language to use for this class. 
        /// If the supplied sLanguage is not a language that was set in the list, English is set to the function.
        /// </summary>
        private static void setCommonLanguage(string sLanguage)
        {
            // Records whether any column matched, so the English fallback below runs only when
            // none did.
            bool isSupplied = false;

            for (int i = 0; i < INT_NUMBER_OF_LANGUAGE; i++)
            {
                // Matching ignores case, but the field keeps the caller's spelling. For example,
                // "FRENCH" is stored as "FRENCH" and later serves as a LanguageData column name.
                if (sErrorMessages[0, i].ToLower().Equals(sLanguage.ToLower()))
                {
                    isSupplied = true;
                    LanguageTool.sLanguage = sLanguage;
                }
            }

            // Any name outside the 26-column header, including the empty string, resets the shared
            // language to English. A null name would already have thrown at ToLower above.
            if (!isSupplied)
                LanguageTool.sLanguage = STR_DEFAULT_LANGUAGE;
        }

        /// <summary>
        /// This function translate the word corresponding to the Id supplied into that language stored in this class.
        /// </summary>
        public static string translateWordWithId(string sId)
        {
            // The table is fetched from DBManager on every call. Rows are read by column name, so
            // the table needs an "id" column, an "English" column and a column named by sLanguage.
            DataTable dt = DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_LANGUAGE_DATA];
            string sWord = "";
            string sWordToReturn = "";

            // An empty id returns an empty string without reading any row.
            if (!sId.Equals(""))
            {
                // Linear scan of all rows with a case-insensitive id match; if several rows share
                // an id, the last one wins.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["id"].ToString().ToLower().Equals(sId.ToLower()))
                    {
                        // Both cells of the matching row are read, so the English text can stand
                        // in when the current-language cell is blank.
                        sWord = dt.Rows[i][sLanguage].ToString();
                        sWordToReturn = dt.Rows[i][STR_DEFAULT_LANGUAGE].ToString();
                    }
                }

                // Fallback chain is current language, then English, then the id itself. For
                // example, id "start" with a blank current-language cell returns the English cell,
                // and with no matching row at all it returns "start".
                if (sWord.Equals(""))
                {
                    sWord = sWordToReturn.Equals("") ? sId : sWordToReturn;
                }
            }
            else
                sWord = "";

            return sWord;
        }

        /// <summary>
        /// This function gets the same word as the one corresponding to the supplied Id, but in a selected language
        /// </summary>
        public static string getOriginalWordWithId(string sId, string sOriginalLanguage)
        {
            // Same scan as translateWordWithId, but it reads the column named by sOriginalLanguage
            // and never touches sLanguage. translateFormulasWithSheetNameIn uses it to learn how a
            // sheet name is written in the language the text came from.
            DataTable dt = DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_LANGUAGE_DATA];
            string sWord = "";
            string sWordToReturn = "";

            if (!sId.Equals(""))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Case-insensitive id match; the last matching row wins.
                    if (dt.Rows[i]["id"].ToString().ToLower().Equals(sId.ToLower()))
                    {
                        sWord = dt.Rows[i][sOriginalLanguage].ToString();
                    }
                }

                // No English fallback here: a blank cell, or no matching row, returns the id
                // itself.
                sWordToReturn = sWord.Equals("") ? sId : sWord;
            }
            else
                sWordToReturn = "";

            // Returns the empty string for an empty id.
            return sWordToReturn;
        }

        /// <summary>
        /// Translates English text into the current language with the full chain of fallbacks:
        /// trimming, splitting on '-', sheet names around '!', and number text before " kW".
        /// </summary>
        public static string translateWordWithAnotherWord(string sWord)
        {
            return translateWordWithAnotherWord(sWord, false, STR_DEFAULT_LANGUAGE, false);
        }

        /// <summary>
        /// Like the one-argument overload, except that sheet names around '!' are matched as
        /// written in sOriginalLanguage. The dictionary search itself always runs on the English
        /// column.
        /// </summary>
        public static string translateWordWithAnotherWord(string sWord, string sOriginalLanguage)
        {
            return translateWordWithAnotherWord(sWord, false, sOriginalLanguage, false);
        }

        /// <summary>
        /// This function translate a word or a portion of words in English into its corresponding part in the selected language.
        /// In addition, if a word has a minus sign or an exclamation mark and has not been translated, it will try to translate everything around these signs.
        /// </summary>
        private static string translateWordWithAnotherWord(string sWord, bool isReTranslating, string sOriginalLanguage, bool isTrimmingTheWord)
        {
            // The splitting helpers call this with isReTranslating true, which stops those inner
            // calls from splitting again and keeps the recursion to one level of splitting.
            // isTrimmingTheWord is true only in the inner call made after trimming; there a miss
            // returns the word unchanged instead of trimming again.
            DataTable dt = DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_LANGUAGE_DATA];
            bool isFound = false;
            bool leadingSpaceTrimmed = false;
            bool trailingSpaceTrimmed = false;
            // low and high bound the search window over row indexes, with high exclusive at the
            // start. iMiddleRow is the middle row and iFoundRow the row that
            // matched.
            int low = 0;
            int high = 0;
            int nCompare = 0;
            int nCompare2 = 0;
            int nCompare3 = 0;
            int iFoundRow = 0;
            int iMiddleRow = 0;
            string sWordTranslated = "";
            string sWordToFindUpper = "";
            string sWordToFindMedium = "";
            string sWordToFindLower = "";
            string sReplacingTextToReturn = "";
            string sWordTrimmed = "";
            string sWordLeadingTrimmed = "";
            // Used only as the out target of TryParse. Text that parses as a number in the current
            // culture, such as "12.5" where '.' is the decimal separator, is returned untouched. A
            // table with fewer than three columns also returns every word untouched.
            double result;
            //Checking first if the thing isn't a number.

            if (double.TryParse(sWord, out result))
                return sWord;
            //Then, if We don't have more than two languages, we just return the same word
            if (dt.Columns.Count < 3)
                return sWord;


            // An empty word skips everything and returns the empty sWordTranslated.
            if (!sWord.Equals(""))
            {


                // Binary search on the English column. It relies on the rows being sorted in the
                // order that string.CompareTo gives, which is culture-sensitive. When a word is
                // not hit, the fallbacks below take over.
                low = 0;
                high = dt.Rows.Count;
                // Example with 10 rows: low is 0, high is 10 and the first middle row is 5.
                iMiddleRow = (low + high) / 2;

                // The loop ends on a match, or when low and high are equal or adjacent. Without a
                // match, sWordTranslated stays empty.
                while (!isFound && (low != high && low != high - 1))
                {

                    // Each step compares the word with the middle row and both of its neighbours,
                    // so a match one row off the middle is caught in the same step. The neighbour
                    // reads are guarded at both ends of the table and use "" when out of range.
                    sWordToFindUpper = (iMiddleRow - 1) >= 0 ? dt.Rows[iMiddleRow - 1][STR_DEFAULT_LANGUAGE].ToString() : "";
                    sWordToFindMedium = dt.Rows[iMiddleRow][STR_DEFAULT_LANGUAGE].ToString();
                    sWordToFindLower = (iMiddleRow + 1) < dt.Rows.Count ? dt.Rows[iMiddleRow + 1][STR_DEFAULT_LANGUAGE].ToString() : "";
                    nCompare = sWord.CompareTo(sWordToFindUpper);
                    nCompare2 = sWord.CompareTo(sWordToFindMedium);
                    nCompare3 = sWord.CompareTo(sWordToFindLower);

                    // A match with any of the three rows selects that row. If more than one
                    // compares equal, the later assignment wins, so the row after the middle takes
                    // precedence.
                    if (nCompare == 0 || nCompare2 == 0 || nCompare3 == 0)
                    {
                        if (nCompare == 0)
                            iFoundRow = iMiddleRow - 1;

                        if (nCompare2 == 0)
                            iFoundRow = iMiddleRow;

                        if (nCompare3 == 0)
                            iFoundRow = iMiddleRow + 1;

                        // The current-language cell of the matched row is used. A blank cell falls
                        // back to the row's English text, so a hit yields at least the English
                        // wording.
                        sWordTranslated = dt.Rows[iFoundRow][sLanguage].ToString();

                        if (sWordTranslated.Equals(""))
                            sWordTranslated = dt.Rows[iFoundRow][STR_DEFAULT_LANGUAGE].ToString();

                        isFound = true;
                    }
                    else
                    {
                        // A positive comparison means the word sorts after the middle row, so the
                        // window moves up. In the 10-row example low becomes 5, the next middle is
                        // 7, and rows 6, 7 and 8 are checked.
                        if (nCompare2 > 0)
                            low = iMiddleRow;
                        else
                            high = iMiddleRow;
                    }

                    iMiddleRow = (low + high) / 2;
                }

                // Empty here means the search missed. The fallbacks below run only in the outer,
                // untrimmed call.
                if (sWordTranslated.Equals(""))
                {
                    //First, we trim the leading and trailing spaces, if there are any, just to be sure of it.
                    if (!isTrimmingTheWord)
                    {
                        // Only leading spaces are stripped. The flag records whether any were
                        // removed, so that exactly one space can be put back afterwards.
                        sWordLeadingTrimmed = sWord.TrimStart(new char[] { ' ' });
                        leadingSpaceTrimmed = !sWordLeadingTrimmed.Equals(sWord);
                        // If trimming would still change the text, a single trailing character is
                        // dropped. "Cost " becomes "Cost", while "Cost  " with two trailing spaces
                        // becomes "Cost ".
                        sWordTrimmed = sWordLeadingTrimmed.Trim().Equals(sWordLeadingTrimmed) ? sWordLeadingTrimmed : sWordLeadingTrimmed.Substring(0, sWordLeadingTrimmed.Length - 1);
                        trailingSpaceTrimmed = !sWordTrimmed.Equals(sWordLeadingTrimmed);
                        // The inner call runs with isTrimmingTheWord true, so on a miss it returns
                        // its input unchanged. Equality with sWordTrimmed below therefore means
                        // the trimmed text was not found either.
                        sWordTranslated = translateWordWithAnotherWord(sWordTrimmed, isReTranslating, sOriginalLanguage, true);

                        if (sWordTranslated.Equals(sWordTrimmed))
                        {
                            // Starts again from the untrimmed original, so the splitting fallbacks
                            // see the original spacing.
                            sWordTranslated = sWord;

                            // Hyphenated text is first translated by adjacent pairs of pieces. If
                            // that changes nothing, translatePartOfStringII tries every run of
                            // consecutive pieces, longest first.
                            if (sWordTranslated.Contains("-") && !isReTranslating)
                            {
                                sWordTranslated = translatePartOfString(sWordTranslated, sOriginalLanguage, '-');

                                if (sWordTranslated.Equals(sWord))
                                    sWordTranslated = translatePartOfStringII(sWordTranslated, sOriginalLanguage, '-');
                            }
                            // Each piece before a '!' is treated as text that may hold a sheet
                            // name, and the piece after the last '!' is kept as is. For example,
                            // "A!B!C" becomes translateFormulasWithSheetNameIn("A") + "!" +
                            // translateFormulasWithSheetNameIn("B") + "!C". This step works on the
                            // output of the hyphen step.
                            if (sWordTranslated.Contains("!") && !isReTranslating)
                            {
                                // Splitting on '!' always yields one more piece than there are '!'
                                // characters. This loop handles all pieces but the last, each
                                // followed by a '!'.
                                for (int k = 0; k < sWordTranslated.Split(new char[] { '!' }).Length - 1; k++)
                                {

                                    sReplacingTextToReturn = sReplacingTextToReturn + LanguageTool.translateFormulasWithSheetNameIn(sWordTranslated.Split(new char[] { '!' })[k], sOriginalLanguage) + "!";
                                }
                                // The last piece is appended without a trailing '!', so the number
                                // of '!' characters is preserved.
                                sReplacingTextToReturn = sReplacingTextToReturn + sWordTranslated.Split(new char[] { '!' })[(sWordTranslated.Split(new char[] { '!' }).Length - 1)];
                                sWordTranslated = sReplacingTextToReturn;
                            }
                            // Text containing " kW" first has its numbers put into the current
                            // culture's format, then is translated word by word on spaces. For
                            // example, "-12.5 kW" in a culture with a decimal comma becomes
                            // "-12,5" followed by the translated "kW". That number stays as it is
                            // because it now parses in the current culture.
                            if (sWordTranslated.Contains(" kW") && !isReTranslating)
                            {
                                sWordTranslated = placeThousandSeparator(sWordTranslated, "-", ",", ".");
                                sWordTranslated = translatePartOfString(sWordTranslated, sOriginalLanguage, ' ');
                            }
                        }
                        else
                        {
                            // A hit on the trimmed text gets one space put back on each side that
                            // lost spaces. For example, " Cost " is returned as " T ", where T is
                            // the found translation.
                            sWordTranslated = (leadingSpaceTrimmed ? " " : "") + sWordTranslated + (trailingSpaceTrimmed ? " " : "");
                        }
                    }
                    else
                    {
                        // In the inner trimmed call, a miss returns the input unchanged; that
                        // equality is the signal the outer call tests for.
                        sWordTranslated = sWord;
                    }
                }
            }
            return sWordTranslated;


        }

        /// <summary>
        /// This function places the thymes separator in a supplied text based on the current thousand separator, the current decimal separator and the current minus symbol.
        /// </summary>
        /// <param name="sText">the text to treat</param>
        /// <param name="sCurrentMinusSymbol">the minus symbol supplied with the text</param>
        /// <param name="sCurrentThousandSeparator">the thousand separator supplied with the text</param>
        /// <param name="sCurrentDecimalSeparator">the decimal separator supplied with the text</param>
        /// <returns>The text with same format as in the .NET FrameWork</returns>
        public static string placeThousandSeparator(string sText, string sCurrentMinusSymbol, string sCurrentThousandSeparator, string sCurrentDecimalSeparator)
        {
            // Splits on single spaces, so two spaces in a row give an empty word that is rejoined
            // unchanged and the spacing survives. Only words holding one of the three supplied
            // symbols are rewritten, each symbol swapped for the current culture's equivalent from
            // NumberFormatInfo.CurrentInfo.
            int iCountingWord = 0;
            string[] sWordsTogether = (sText.Split(new char[] { ' ' }));
            string sWordAdding = "";
            string sWordCleaned = "";

            foreach (string word in sWordsTogether)
            {
                // A word with none of the supplied symbols is copied as is.
                if (word.Contains(sCurrentMinusSymbol) || word.Contains(sCurrentThousandSeparator) || word.Contains(sCurrentDecimalSeparator))
                {
                    // Replacements run in order: minus, then thousand separator, then decimal
                    // separator. For example, "-12.5" with the symbols "-", "," and "." becomes
                    // "-12,5" in a culture whose decimal separator is ','. The thousand separator
                    // goes through a placeholder, so a decimal separator equal to the new one is not
                    // replaced twice: "1,234.5" becomes "1.234,5".
                    sWordCleaned = word.Replace(sCurrentMinusSymbol, NumberFormatInfo.CurrentInfo.NegativeSign);
                    sWordCleaned = sWordCleaned.Replace(sCurrentThousandSeparator, "\u0001");
                    sWordCleaned = sWordCleaned.Replace(sCurrentDecimalSeparator, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    sWordCleaned = sWordCleaned.Replace("\u0001", NumberFormatInfo.CurrentInfo.NumberGroupSeparator);

                    // The rewritten word is kept only if CommonTool.isNumeric accepts it;
                    // otherwise the original spelling is restored. This lets hyphenated text pass
                    // through unchanged when that check rejects it.
                    if (!CommonTool.isNumeric(sWordCleaned))
                        sWordCleaned = word;
                }
                else
                {
                    sWordCleaned = word;
                }

                // The counter adds a space after every word except the last, so the output has as
                // many spaces between words as the input.
                iCountingWord++;

                sWordAdding = sWordAdding + sWordCleaned + ((iCountingWord < sWordsTogether.Length) ? " " : "");
            }

            // Returns the rejoined text; an empty input splits into one empty word and comes back
            // empty.
            return sWordAdding;
        }
        /// <summary>
        /// Hard second attempt for RE-Translating a line of text. This one works by pairing a supplied splitting char parts of the text and (deleting a space in it) to check the dictionary of all possible translation it can up with.
        /// </summary>
        /// <param name="word">The word to translate</param>
        /// <param name="originalLanguage">the original language of the word</param>
        /// <param name="splittingCharacter">the character To split the word when traduction form the word does not work</param>
        public static string translatePartOfStringII(string word, string originalLanguage, char splittingCharacter)
        {
            //We need to split the string by two, with a maximum of one space between each one.

            string[] sSplittedPartOfWord;
            // Translates runs of consecutive pieces separated by splittingCharacter. For each
            // start index it tries the longest run first and shrinks it from the right. Each run
            // is looked up as written and with every piece trimmed; the as-written translation
            // wins when it differs from its input. Inner lookups pass isReTranslating true, so
            // they do not split again. Pieces that no run matches are copied unchanged.
            string sWordFull = "";
            string sWordTranslated = "";
            string sWordFullTrimmed = "";
            string sWordTrimmedTranslated = "";
            string sWordToReturn = "";
            string sBeforeLimitWord = "";

            sSplittedPartOfWord = word.Split(new char[] { splittingCharacter });

            // Worked example: "a-b-c" splits into three pieces. With i at 0, the runs tried are
            // "a-b-c", "a-b" and "a". If "a-b" is found, its translation is appended, i is set to
            // 3 - 1 - 1 = 1 and the inner loop ends. The outer increment then moves to 2,
            // where "c" alone is tried and, if not found, appended as "-c".
            for (int i = 0; i < sSplittedPartOfWord.Length; i++)
            {
                // Snapshot of the result so far. If no run starting at i is found, the result
                // stays equal to it and the single piece is copied below.
                sBeforeLimitWord = sWordToReturn;

                for (int j = 0; j < sSplittedPartOfWord.Length - i; j++)
                {
                    sWordFull = "";
                    sWordTranslated = "";
                    sWordFullTrimmed = "";
                    sWordTrimmedTranslated = "";

                    // k runs from i up to Length - j - 1, so j counts the pieces dropped from the
                    // right end of the run.
                    for (int k = i; k < sSplittedPartOfWord.Length - j; k++)
                    {
                        // The separator goes only between pieces. The trimmed version trims each
                        // piece before joining; for example, the pieces "a " and " b" give "a - b"
                        // and "a-b".
                        sWordFull = sWordFull + ((k == i) ? "" : splittingCharacter + "") + sSplittedPartOfWord[k];
                        sWordFullTrimmed = sWordFullTrimmed + ((k == i) ? "" : splittingCharacter + "") + sSplittedPartOfWord[k].Trim();
                    }
                    // Both lookups use isTrimmingTheWord false, so each still gets its own
                    // trimming fallback inside translateWordWithAnotherWord.
                    sWordTranslated = LanguageTool.translateWordWithAnotherWord(sWordFull, true, originalLanguage, false);
                    sWordTrimmedTranslated = LanguageTool.translateWordWithAnotherWord(sWordFullTrimmed, true, originalLanguage, false);
                    if (!sWordTranslated.Equals(sWordFull) || !sWordTrimmedTranslated.Equals(sWordFullTrimmed))
                    {
                        sWordToReturn = sWordToReturn + ((i == 0) ? "" : splittingCharacter + "") + ((!sWordTranslated.Equals(sWordFull)) ? sWordTranslated : sWordTrimmedTranslated);
                        // i becomes the run's last index, 1 for "a-b" above. The outer increment
                        // then resumes after the run, and the new bound ends the inner loop.
                        i = sSplittedPartOfWord.Length - j - 1;
                    }
                }
                // Nothing starting at i was found, so piece i is copied, with a separator before
                // it unless it is the first piece.
                if (sWordToReturn.Equals(sBeforeLimitWord))
                    sWordToReturn = sWordToReturn + ((i == 0) ? "" : splittingCharacter + "") + sSplittedPartOfWord[i];

            }
            // An input without the separator is a single piece: it is either translated whole or
            // copied back.
            return sWordToReturn;
        }

        private static string translatePartOfString(string sWord, string sOriginalLanguage, char cSplittingCharacter)
        {
            // Translates pieces split on cSplittingCharacter two at a time. Each adjacent pair is
            // looked up joined, then again with both pieces trimmed, and only when both lookups
            // miss is the left piece translated alone. A found pair consumes both pieces. The last
            // piece is translated on its own once the walk reaches it without a pair having
            // consumed it.
            bool hasBeenProcessed = false;
            string[] sSplittedPartOfWord;
            string sWordToReturn = "";
            string sGlobalWord = "";

            // Callers pass only text containing the separator, so there are at least two pieces.
            // With exactly two, the else branch translates each piece through the public overload,
            // which may split them further.
            sSplittedPartOfWord = sWord.Split(new char[] { cSplittingCharacter });
            if (sSplittedPartOfWord.Length > 2)
            {
                // Trace for "a-b-c": if "a-b" misses at i 0, T(a) + "-" is added. At i 1, "b-c" is
                // tried; on a miss T(b) + "-" is added and, because piece 2 is last, T(c) too,
                // giving T(a)-T(b)-T(c). If "a-b" is found instead, T(a-b) + "-" is added, i skips
                // to 1, and the check below appends T(c).
                for (int i = 0; i < sSplittedPartOfWord.Length - 1; i++)
                {

                    // Once the last piece has been written, the remaining passes do nothing.
                    if (!hasBeenProcessed)
                    {
                        sGlobalWord = translateWordWithAnotherWord(sSplittedPartOfWord[i] + cSplittingCharacter + sSplittedPartOfWord[i + 1], true, sOriginalLanguage, false);

                        if (sGlobalWord.Equals(sSplittedPartOfWord[i] + cSplittingCharacter + sSplittedPartOfWord[i + 1]))
                        {
                            // Retried only when a piece has surrounding whitespace; otherwise the
                            // trimmed pair would equal the pair just tried.
                            if (!sSplittedPartOfWord[i].Trim().Equals(sSplittedPartOfWord[i]) || !sSplittedPartOfWord[i + 1].Trim().Equals(sSplittedPartOfWord[i + 1]))
                            {
                                sGlobalWord = translateWordWithAnotherWord(sSplittedPartOfWord[i].Trim() + cSplittingCharacter + sSplittedPartOfWord[i + 1].Trim(), true, sOriginalLanguage, false);
                                if (sGlobalWord.Equals(sSplittedPartOfWord[i].Trim() + cSplittingCharacter + sSplittedPartOfWord[i + 1].Trim()))
                                {
                                    // Both pair lookups missed, so the left piece is translated
                                    // alone and followed by a separator. The right piece gets its
                                    // own turn on the next pass.
                                    sWordToReturn = sWordToReturn + translateWordWithAnotherWord(sSplittedPartOfWord[i], true, sOriginalLanguage, false) + cSplittingCharacter;
                                }
                                else
                                {
                                    // A found pair sets hasBeenProcessed when its right piece is
                                    // the last one, and then no separator follows it. i++ skips
                                    // the right piece.
                                    hasBeenProcessed = (i + 1) == (sSplittedPartOfWord.Length - 1);
                                    sWordToReturn = sWordToReturn + sGlobalWord + (hasBeenProcessed ? "" : cSplittingCharacter + "");
                                    i++;
                                }
                            }
                            else
                            {
                                sWordToReturn = sWordToReturn + translateWordWithAnotherWord(sSplittedPartOfWord[i], true, sOriginalLanguage, false) + cSplittingCharacter;
                            }
                        }
                        else
                        {
                            hasBeenProcessed = (i + 1) == (sSplittedPartOfWord.Length - 1);
                            sWordToReturn = sWordToReturn + sGlobalWord + (hasBeenProcessed ? "" : cSplittingCharacter + "");
                            i++;
                        }

                        // After a single-piece step or a pair that stopped short of the end, the
                        // next piece is written here if it is the last one. The loop bound stops
                        // before the last index, so it would otherwise be lost.
                        if (!hasBeenProcessed)
                            if ((i + 1) == (sSplittedPartOfWord.Length - 1))
                            {
                                sWordToReturn = sWordToReturn + translateWordWithAnotherWord(sSplittedPartOfWord[i + 1], true, sOriginalLanguage, false);
                                hasBeenProcessed = true;
                            }
                    }
                }
            }
            else
            {
                // Two pieces: each is translated separately with the full fallback chain and the
                // separator is put back between them.
                sWordToReturn = translateWordWithAnotherWord(sSplittedPartOfWord[0], sOriginalLanguage) + cSplittingCharacter + translateWordWithAnotherWord(sSplittedPartOfWord[1], sOriginalLanguage);
            }

            return sWordToReturn;

        }
        /// <summary>
        /// This function translate a sheet name and its eventual other words on it into its corresponding in the current language
        /// </summary>
        public static string translateFormulasWithSheetNameIn(string sPartWithSheetName, string sOriginalLanguage)
        {
            // Finds the first sheet-name id, in sSheetNameId order, whose word in
            // sOriginalLanguage occurs in the text. The first occurrence of that word is replaced
            // with the same sheet's word in the current language, keeping the text around it; for
            // example, "xSy" becomes "xTy" when S and T are one sheet's two words. Only one name
            // is replaced per call.
            int j = 0;
            string sWordToReturn = "";
            string sWordInOriginalLanguage = "";
            bool hasBeenProcessed = false;

            while (j < sSheetNameId.Length && !hasBeenProcessed)
            {
                // getOriginalWordWithId returns the id itself when the table has no word for it,
                // so the id text is then what gets searched for.
                sWordInOriginalLanguage = getOriginalWordWithId(sSheetNameId[j], sOriginalLanguage);

                if (sPartWithSheetName.Contains(sWordInOriginalLanguage))
                {
                    hasBeenProcessed = true;
                    // The text before the match, the translated name and the text after the match
                    // are joined. The current-language word comes from translateWordWithId, which
                    // falls back to English and then to the id.
                    sWordToReturn = sPartWithSheetName.Substring(0, sPartWithSheetName.IndexOf(sWordInOriginalLanguage))
                            + LanguageTool.translateWordWithId(sSheetNameId[j])
                                + sPartWithSheetName.Substring(sPartWithSheetName.IndexOf(sWordInOriginalLanguage) + sWordInOriginalLanguage.Length);
                }

                j++;
            }

            // No sheet name found, or an empty result, returns the input unchanged.
            if (sWordToReturn.Equals(""))
                sWordToReturn = sPartWithSheetName;

            return sWordToReturn;
        }
        public static bool languageExist(string strLanguage)
        {
            // Checks a name against the column names of the LanguageName table, ignoring case. The
            // names "id", "rowindex", "key" and "type" are excluded first, since they are columns
            // but not languages. On success the shared language becomes the name as passed;
            // otherwise it is reset to English, so every call changes sLanguage. For example,
            // "Key" returns false and stores "English".
            bool bExist = false;

            if (!strLanguage.ToLower().Equals("id")
                && !strLanguage.ToLower().Equals("rowindex")
                && !strLanguage.ToLower().Equals("key")
                && !strLanguage.ToLower().Equals("type"))
            {
                // All columns are scanned without stopping; a match sets both the flag and the
                // shared field.
                foreach (DataColumn dc in DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_LANGUAGE_NAME].Columns)
                {
                    if (dc.ColumnName.ToLower().Equals(strLanguage.ToLower()))
                    {
                        sLanguage = strLanguage;
                        bExist = true;
                    }
                }
            }

            // A missing or excluded name leaves translations in English rather than on a column
            // that does not exist.
            if (!bExist)
                sLanguage = STR_DEFAULT_LANGUAGE;

            return bExist;
        }

        public static object unformatValue(string sValue)
        {
            // Uses isShown false, so an "X" value yields its leading, stored part.
            return unformatValue(sValue, false);
        }


        /// <summary>
        /// This function returns cell value which depends on the format 
        /// </summary>
        /// <param name="sValue">String value of form chould be formated</param>
        /// <returns>Returns formated object</returns>
        public static object unformatValue(string sValue, bool isShown)
        {
            // The first character tags the type and the rest is the payload. "I42" gives the long
            // 42, "F3.5" gives 3.5, "D" payloads go through DateTime.FromOADate, "S" strips the
            // tag, and any other first character returns the text unchanged.
            string sPrefix;

            // An empty or one-character string is its own prefix. "" falls to the default case and
            // comes back as "".
            if (sValue.Length > 1)
                sPrefix = sValue.Remove(1);
            else
                sPrefix = sValue;

            object obj;

            // Any parse or substring failure, such as "I" with no digits or "Iabc", is caught and
            // the original string is returned, so callers always get a value back.
            try
            {
                switch (sPrefix)
                {
                    case "I":
                        obj = Int64.Parse(sValue.Substring(1));
                        break;
                    case "F":
                        // Replacing '.' first lets Double.Parse, which uses the current culture,
                        // read payloads written with a period in cultures whose decimal separator
                        // is a comma.
                        obj = Double.Parse(sValue.Substring(1).Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                        break;
                    case "D":
                        // The payload is parsed the same way as for "F", then read as an OLE
                        // Automation date number.
                        obj = DateTime.FromOADate(Double.Parse(sValue.Substring(1).Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                        break;
                    case "B":
                        // Returns a string, not a bool. "BT" gives "True", any other two-character
                        // "B" value gives "False", and longer values come back as written.
                        obj = sValue.Length == 2 ? sValue.Equals("BT").ToString() : sValue; //normal case and default (cannot arrive) case (store 'string of boolean' as 'string')
                        break;
                    case "X":
                        // The three digits after 'X' give a length n, and the payload starts at
                        // index 4. For example, "X003abcdef" has n 3; the stored part is "abc",
                        // and the shown part, from index 7, is "def".
                        if (isShown)
                            obj = sValue.Substring(4 + Int32.Parse(sValue.Substring(1, 3)));
                        else
                            obj = sValue.Substring(4, Int32.Parse(sValue.Substring(1, 3)));
                        break;
                    case "S":
                        // Plain text: only the tag is removed, so "Sabc" gives "abc".
                        obj = sValue.Substring(1);
                        break;
                    default:
                        obj = sValue;
                        break;
                }
            }
            catch
            {
                // The untouched input string is the result for any value that could not be
                // decoded.
                obj = sValue;
            }

            return obj;
        }
    }
}
