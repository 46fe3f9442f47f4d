/*
 * Runs the client's exchange cycle: a timer tick or a manual request signals an event, and one
 * dedicated worker thread wakes, uploads signed files from the output folders, then downloads,
 * verifies and stores incoming messages. The signing and web service wrappers are set up through
 * InitWrappersWithParameters, and AppSettings supplies folders, client name and error policy.
 * Progress and errors are reported only as formatted text through the static
 * ProcessingInfoReceived event. With the critical-error setting, a failure stops the timer and
 * exits the application.
 */
using VELRALIX.Client.Resources;
using VELRALIX.Client.Settings;
using VELRALIX.Client.Wrappers;
using System;
using System.Text;
using System.Threading;
using System.IO;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using VELRALIX.Client.Helpers;

namespace VELRALIX.Client.Processes
{
    /// <summary>
    /// Selects which wrapper DeInitWrapper releases.
    /// </summary>
    public enum WrapperType
    {
        Signature,
        WebService
    }

    public class MessageProcess
    {
        private const string c_Delimeter = "-----------------------";
        private readonly System.Threading.Timer sendTimer;
        private readonly Thread workerThread;
        /// <summary>
        /// Set by ProcessTimer and reset by the worker after each wake-up; signals arriving while a
        /// cycle runs leave it set, so several of them collapse into one further cycle.
        /// </summary>
        private readonly ManualResetEvent evt;

        private readonly WebServiceWrapper webServiceWrapper;
        private readonly SignatureWrapper signatureWrapper;
        private bool inited;
        private bool wrappersInited;
        /// <summary>
        /// Keeps ProcessFiles from starting a second cycle while one is still running.
        /// </summary>
        private bool isProcessing;
        private bool m_stop;

        /// <summary>
        /// True only when both InitProcessingWithParameters and InitWrappersWithParameters have
        /// succeeded.
        /// </summary>
        public bool isInited { get => inited & wrappersInited; }

        public delegate void InfoHandler(string info);
        /// <summary>
        /// Static, so subscribers receive messages from every MessageProcess instance.
        /// </summary>
        public static event InfoHandler ProcessingInfoReceived;

        public MessageProcess()
        {
            this.webServiceWrapper = new WebServiceWrapper();
            this.signatureWrapper = new SignatureWrapper();
            this.inited = false;
            this.wrappersInited = false;

            this.sendTimer = new System.Threading.Timer(this.ProcessTimer);
            this.isProcessing = false;
            this.m_stop = false;
            this.evt = new ManualResetEvent(false);

            // The worker starts at construction and blocks on the event until the first timer tick
            // or manual request.
            this.workerThread = new Thread(this.OperationThread);
            this.workerThread.Start();
        }

        public void InitProcessingWithParameters()
        {
            // Nothing is marked initialised until settings are loaded; a later call can still
            // succeed.
            if (!AppSettings.IsLoaded)
            {
                return;
            }

            this.inited = true;
        }

        public bool InitWrappersWithParameters(WebServiceSettings wsSettings, SignatureSettings dsSettings)
        {
            // The signature wrapper is set up before the web service, and wrappers already
            // initialised are skipped, so a retry after a failure repeats only the steps still
            // missing.
            if (!this.signatureWrapper.IsInited)
            {
                if (!this.signatureWrapper.Init(dsSettings, out string error))
                {
                    this.WriteLog(ResourceProvider.GetString("CRYPTOFAIL"), error);
                    this.wrappersInited = false;
                    return false;
                }
                this.WriteLog(ResourceProvider.GetString("CRYPTOSUCCESS"));
            }

            if (!this.webServiceWrapper.IsInited)
            {
                if (!this.webServiceWrapper.Init(wsSettings, out string error))
                {
                    this.WriteLog(ResourceProvider.GetString("WEBSERVICEFAILED"), error);
                    this.wrappersInited = false;
                    return false;
                }
                this.WriteLog(ResourceProvider.GetString("WEBSERVICESUCCESS"));
            }

            this.wrappersInited = true;
            return true;
        }

        public void DeInitWrapper(WrapperType typeOfWrapper)
        {
            switch (typeOfWrapper)
            {
                case WrapperType.Signature:
                    this.signatureWrapper.DeInit();
                    break;
                case WrapperType.WebService:
                    this.webServiceWrapper.DeInit();
                    break;
            }
        }

        public bool StartAutomaticProcessing(int queryInterval)
        {
            try
            {
                // Due time 0 starts the first cycle at once, then one every queryInterval
                // milliseconds; an interval the timer rejects throws and yields false.
                this.sendTimer.Change(0, queryInterval);
                this.WriteLog(ResourceProvider.GetString("TIMERACTION"), ResourceProvider.GetString("STARTED"));
            }
            catch
            {
                return false;
            }

            return true;
        }

        public void StopAutomaticProcessing()
        {
            // -1 for both values disables the timer without disposing it, so
            // StartAutomaticProcessing can restart it.
            this.sendTimer.Change(-1, -1);
        }

        public bool StartManualProcessing()
        {
            // This only signals the worker, so it returns before any file is processed, and the
            // result is always true.
            this.ProcessTimer(null);
            return true;
        }

        private void OperationThread(object o)
        {
            while (!this.m_stop)
            {
                this.evt.WaitOne(-1);
                // The reset comes before processing so that a signal arriving during the cycle is
                // kept for the next pass of the loop.
                this.evt.Reset();

                // The stop flag is checked again after waking because Finish may have set it while
                // the thread was waiting.
                if (this.m_stop)
                {
                    this.StopAutomaticProcessing();
                    break;
                }
                try
                {
                    this.ProcessFiles();
                }
                catch (Exception ex)
                {
                    // Any exception, including the critical-error exception thrown by SendFiles,
                    // ends the cycle here; isProcessing has to be cleared or every later cycle
                    // would return at once.
                    this.WriteLog(ex.Message);
                    this.isProcessing = false;
                    // With the critical-error setting, the timer is stopped, the loop flag is set
                    // and the application is told to exit.
                    if (AppSettings.IsStopOnCriticalError)
                    {
                        this.StopAutomaticProcessing();
                        this.m_stop = true;
                        Application.Exit();
                    }
                }
            }
        }

        public void Finish()
        {
            try
            {
                // The flag is set first and half a second passes before the timer is stopped and
                // the worker aborted, since the worker may be blocked waiting for the event;
                // errors here are ignored so both wrappers are still released.
                this.m_stop = true;
                Thread.Sleep(500);
                this.StopAutomaticProcessing();
                this.workerThread.Abort();
            }
            catch { }
            this.webServiceWrapper.DeInit();
            this.signatureWrapper.DeInit();
        }

        private void ProcessTimer(object o)
        {
            evt.Set();
        }

        private void ProcessFiles()
        {
            if (this.isProcessing)
            {
                return;
            }

            this.isProcessing = true;

            // If any folder is missing and cannot be created, the cycle is abandoned and the guard
            // is cleared.
            if (!this.CheckDirectories())
            {
                this.isProcessing = false;
                return;
            }

            // Uploads always run before downloads within one cycle.
            this.SendFiles();
            this.GetFiles();

            // Для принудительного вызова сборщика мусора
            GC.Collect();

            this.isProcessing = false;
        }

        private void SendFiles()
        {
            this.WriteLog(ResourceProvider.GetString("CHECKNEWFILES"));

            // Получаем список файлов для отправки в выходном каталоге (их отправляем)
            string[] files = Directory.GetFiles(FileHelper.GetFullDirectoryPath(AppSettings.OutputDir), "*", SearchOption.AllDirectories);

            // Регуляное выражение для отправки с маской id 
            Regex shortRegex = new Regex(@"^[a-zA-Z0-9]+@[a-zA-Z0-9-_]+");
            // A file is sent only when its immediate parent folder name begins with letters or
            // digits, an @ and then letters, digits, - or _; that folder name later becomes the
            // receiver. Output\abc@dept-1\r.txt qualifies, a file in a folder named plain does
            // not.
            files = files.Where(f => shortRegex.Match(Path.GetFileName(Path.GetDirectoryName(f))).Success).ToArray();
            this.WriteLog(ResourceProvider.GetString("FILESTOSEND"), files.Length.ToString(CultureInfo.InvariantCulture));

            // Если файлов нету, то уходим
            if (files.Length == 0)
            {
                return;
            }

            // Перебираем найденные файлы
            foreach (string file in files)
            {
                // "Рисуем" разделитель перед обработкой каждого последующего файла
                this.WriteDelimeterToLog();

                this.WriteLog(ResourceProvider.GetString("FILEPROCESSING"), file);

                // Получаем имя файла
                string outputFileName = FileHelper.GetFileName(file);

                // Считываем файл
                byte[] dataToSend = FileHelper.ReadDataFromFile(file, out string error);

                // Если произошла ошибка при чтении и есть сообщение об ошибке
                if (dataToSend == null && !string.IsNullOrEmpty(error))
                {
                    // Лог ошибки
                    this.WriteLog(ResourceProvider.GetString("ERROR"), error);

                    // Если в конфиге написано, что нужно перемещать "неотправленные" файлы
                    if (AppSettings.IsMoveRejected)
                    {
                        // With the move setting, an unreadable file goes to the root of SentDir,
                        // not to a receiver subfolder; without it the file stays and is picked up
                        // again next cycle.
                        try
                        {
                            // Перемещаем файл в директорию Send
                            FileHelper.MoveFile(file, AppSettings.SentDir, AppSettings.IsRollDate, outputFileName, out error);
                        }
                        // Если при перемещении произошла ошибка
                        catch(Exception ex)
                        {
                            // Убираем возможные разделители строк из сообщения об ошибке
                            error = ex.Message.Replace("\r\n", "");

                            // Записываем ошибку в лог
                            this.WriteLog(error);

                            // Если есть требование при ошибке прерывать процесс обработки
                            if (AppSettings.IsStopOnCriticalError)
                            {
                                // Прерываем обработку
                                throw new CrytycalProgrammException("Critical error.");
                            }
                        }
                    }
                }

                // Если при чтении файла не возникло ошибки
                // и нет сообщений об ошибке, но длина файла равна нулю
                else if (dataToSend.Length == 0 && string.IsNullOrEmpty(error))
                {
                    // Указываем, что в файле отсутствует информация
                    this.WriteLog(ResourceProvider.GetString("NODATAINFILE"));

                    // Если в конфиге написано, что нужно перемещать "неотправленные" файлы
                    if (AppSettings.IsMoveRejected)
                    {
                        // Empty files are moved under the same rule as unreadable ones.
                        try
                        {
                            // Перемещаем файл в директорию Send
                            FileHelper.MoveFile(file, AppSettings.SentDir, AppSettings.IsRollDate, outputFileName, out error);
                        }
                        // Если при перемещении произошла ошибка
                        catch (Exception ex)
                        {
                            // Убираем возможные разделители строк из сообщения об ошибке
                            error = ex.Message.Replace("\r\n", "");

                            // Записываем ошибку в лог
                            this.WriteLog(error);

                            // Если есть требование при ошибке прерывать процесс обработки
                            if (AppSettings.IsStopOnCriticalError)
                            {
                                // Прерываем обработку
                                throw new CrytycalProgrammException("Critical error."); 
                            }
                        }
                    }
                }

                // Если при чтении файла не возникло ошибки
                // и нет сообщений об ошибке и длина файла НЕ равна нулю
                else
                {
                    // Создаем подписанные данные для отправки
                    dataToSend = this.signatureWrapper.CreateSignedData(dataToSend, out error);

                    // Если при создании подписанных данных произошла ошибка
                    if (!string.IsNullOrEmpty(error))
                    {
                        // "Рисуем" сообшение об ошибке
                        this.WriteLog(ResourceProvider.GetString("SIGNERROR"), error);

                        // With the critical-error setting the exception is thrown before any move,
                        // so the file stays in the output folder.
                        if (AppSettings.IsStopOnCriticalError)
                        {
                            throw new CrytycalProgrammException("Critical error.");
                        }

                        // Если есть настройка "перемещать ненайденных получателей"
                        if (AppSettings.IsMoveRejected)
                        {
                            try
                            {
                                // Перемещаем файл в каталог Send
                                FileHelper.MoveFile(file, AppSettings.SentDir, AppSettings.IsRollDate, outputFileName, out error);
                            }
                            // Если при перемещении произошла ошибка
                            catch (Exception ex)
                            {
                                // Убираем возможные разделители строк из сообщения об ошибке
                                error = ex.Message.Replace("\r\n", "");

                                // Записываем ошибку в лог
                                this.WriteLog(error);

                                // Если есть требование при ошибке прерывать процесс обработки
                                if (AppSettings.IsStopOnCriticalError)
                                {
                                    // Прерываем обработку
                                    throw new CrytycalProgrammException("Critical error.");
                                }
                            }
                        }

                    }
                    // Если при создании подписанных данных НЕ произошла ошибка
                    else
                    {
                        // Код ошибки WebService
                        int error_code = 0;

                        // директория-получатель
                        string receiver = FileHelper.GetDirectoryName(file);

                        // Строка с заголовком XML-а
                        string header = this.CreateHeader(outputFileName, AppSettings.ClientName, receiver);

                        // An exception from the call skips to the next file and leaves this one in
                        // place for the next cycle; a null result below also leaves it in place.
                        try
                        {
                            // Отправляем сообщение и получаем результат
                            dataToSend = this.webServiceWrapper.SendMessage(Encoding.UTF8.GetBytes(header), dataToSend, out error_code);
                        }
                        // Если произошла ошибка обращения к WebService
                        catch (Exception ex)
                        {
                            // Убираем возможные разделители строк из сообщения об ошибке
                            error = ex.Message.Replace("\r\n", "");

                            // Пишем ошибку в лог
                            this.WriteLog(error);

                            // Если есть требование при ошибке прерывать процесс обработки
                            if (AppSettings.IsStopOnCriticalError)
                            {
                                // Прерываем обработку
                                throw new CrytycalProgrammException("Critical error.");
                            }

                            continue;
                        }

                        // Если возникла ошибка при обращении к WebService
                        if (dataToSend == null)
                        {
                            // "Рисуем" сообщение об ошибке при доступе
                            this.WriteLog(ResourceProvider.GetString("WEBSERVICECALLERROR"), ResourceProvider.GetString(string.Format("ERRORCODE_{0}", error_code)));
                        }
                        // Если WebService вернул положительный ответ
                        else
                        {
                            // Only after the service returns data is the file moved, into
                            // SentDir\<receiver> under a unique name.
                            try
                            {
                                // Перемещаем файл в подкаталог отправленных
                                FileHelper.MoveFile(file, AppSettings.SentDir + "\\" + receiver, AppSettings.IsRollDate, outputFileName, out error);
                            }
                            // Если при перемещении произошла ошибка
                            catch (Exception ex)
                            {
                                // Убираем возможные разделители строк из сообщения об ошибке
                                error = ex.Message.Replace("\r\n", "");

                                // Записываем ошибку в лог
                                this.WriteLog(error);

                                // Если есть требование при ошибке прерывать процесс обработки
                                if (AppSettings.IsStopOnCriticalError)
                                {
                                    // Прерываем обработку
                                    throw new CrytycalProgrammException("Critical error.");
                                }
                            }

                            // Рисуем сообщение в лог, что обработка файла завершена
                            this.WriteLog(ResourceProvider.GetString("PROCESSINGCOMPLETE"), file);
                        }
                    }
                }
            }
        }

        private void GetFiles()
        {
            this.WriteLog(ResourceProvider.GetString("GETNEWFILES"));

            // Создаем дайжест данных
            string error;

            // The request for new messages carries a signature over this fixed four-byte value; if
            // signing fails, no download is attempted this cycle.
            byte[] id = new byte[] { 0x01, 0x02, 0x03, 0x04 };
            byte[] signedId = this.signatureWrapper.CreateSignedData(id, out error);
            if (!string.IsNullOrEmpty(error))
            {
                this.WriteLog(ResourceProvider.GetString("SIGNERROR"), error);
                return;
            }

            // Будующие идентификаторы
            byte[][] ids;
            // Код ошибки WebService
            int errorCode;

            // Вызываем метод получения идентификаторов сообщений
            try
            {
                // A null array means the service reported a failure, logged below with its error
                // code; otherwise each element is one message ID.
                ids = this.webServiceWrapper.GetNewMessages(signedId, AppSettings.ClientName, out errorCode);
            }
            // В случае ошибки пишем ее и отменяем дальнейшие вызовы
            catch (Exception ex)
            {
                this.WriteLog(ResourceProvider.GetString("WEBSERVICECALLERROR"), ex.Message);
                signedId = null;
                return;
            }
            signedId = null;

            // Если в результирующем массиве данных нет
            if (ids == null)
            {
                this.WriteLog(ResourceProvider.GetString("WEBSERVICECALLERROR"), ResourceProvider.GetString(string.Format("ERRORCODE_{0}", errorCode)));
                return;
            }

            this.WriteLog(ResourceProvider.GetString("FILESTORECEIVE"), ids.Length.ToString(CultureInfo.InvariantCulture));

            //Перебираем результирующий массив идентификаторов
            foreach (byte[] originId in ids)
            {
                // Создаем подписанный дайжест одного конкретного идентификатора
                byte[] signedOriginId = this.signatureWrapper.CreateSignedData(originId, out error);
                // Each ID is signed separately, and that signed ID is reused to fetch the message,
                // to fetch its signed copy and to confirm delivery; any failure skips only this
                // message.
                if (!string.IsNullOrEmpty(error))
                {
                    this.WriteLog(ResourceProvider.GetString("SIGNERROR"), error);
                    continue;
                }

                // Вызываем метод получения обозначенного данными сообщения
                byte[][] messages = this.webServiceWrapper.GetMessageById(signedOriginId, out errorCode);
                // The response holds the signed header XML at index 0 and the signed file at index
                // 1, and each is verified and unwrapped by DecodeSignedData before use.
                if (messages == null)
                {
                    this.WriteLog(ResourceProvider.GetString("WEBSERVICECALLERROR"), ResourceProvider.GetString(string.Format("ERRORCODE_{0}", errorCode)));
                    continue;
                }

                // Декодируем подписанные данные полученного заголовка
                byte[] decodedSignedHeader = this.signatureWrapper.DecodeSignedData(messages[0], out error);
                if (!string.IsNullOrEmpty(error))
                {
                    this.WriteLog(ResourceProvider.GetString("DECODINGERROR"), error);
                    continue;
                }

                // Загружаем заголовок в объект XDocument
                XDocument xDoc;
                // The header bytes are read as UTF-8 text.
                using (MemoryStream ms = new MemoryStream(decodedSignedHeader))
                using (StreamReader reader = new StreamReader(ms, Encoding.UTF8))
                {
                    xDoc = XDocument.Load(reader);
                }

                // Если XML-го сообщения нет, выводим ошибку
                if (xDoc.Root == null)
                {
                    this.WriteLog(ResourceProvider.GetString("ERRORCODE_10"));
                    continue;
                }

                // Десериализируем XML-ку
                Xml.Header header = Xml.XmlOperation.GetDeserialized<Xml.Header>(xDoc.Root.ToString());
                xDoc = null;

                // Декодируем подписанные данные полученного файла
                byte[] decodedSignedFile = this.signatureWrapper.DecodeSignedData(messages[1], out error);
                if (!string.IsNullOrEmpty(error))
                {
                    this.WriteLog(ResourceProvider.GetString("DECODINGERROR"), error);
                    continue;
                }
                messages = null;
                // Logged only after both the header and the file signatures have been checked.
                this.WriteLog(ResourceProvider.GetString("SERVERSIGNOK"));

                // Отправитель и имя файла должны быть простыми именами без путей
                if (!IsPlainName(header.sender) || !IsPlainName(header.fileName))
                {
                    // Sender and file name come from the received header and become parts of the
                    // output path, so a name with path separators or other invalid characters, or
                    // made only of dots and spaces, is refused.
                    this.WriteLog(ResourceProvider.GetString("WRITEERROR"), header.fileName, header.sender);
                    continue;
                }

                // Записываем считанный файл в папку Input
                string outputFileName = FileHelper.WriteInputFile(AppSettings.InputDir + "\\" + header.sender, header.fileName, decodedSignedFile, AppSettings.IsRollDate, false, out error);
                decodedSignedFile = null;


                // Проверяем, что филан записался
                if (string.IsNullOrWhiteSpace(outputFileName) || !string.IsNullOrWhiteSpace(error) || !File.Exists(outputFileName))
                {
                    // The file counts as stored only if a path came back, no error was set and the
                    // file exists; on any failure the loop moves on and delivery is not confirmed.
                    this.WriteLog(ResourceProvider.GetString("WRITEERROR"), outputFileName, error);
                    continue;
                }
                // Сохраняем подписанное сообщение, при наличии настройки
                else if (AppSettings.IsSaveSignedMessage && string.IsNullOrEmpty(this.GetSignedMessage(signedOriginId, header)))
                {
                    // With the save setting, the service's signed copy of the message is written
                    // as a .p7s file under SignedMessages in the sender's folder; failing that
                    // also skips confirmation.
                    this.WriteLog(ResourceProvider.GetString("WRITEERROR"), outputFileName, "SignedMessages");
                    continue;
                }
                else
                {
                    this.WriteLog(ResourceProvider.GetString("PROCESSINGCOMPLETE"), outputFileName);
                }

                // Если есть гарантия доставки, то подтверждаем ее
                if (header.isGuarantee == 1)
                {
                    // Создаем подписанный ключ подтверждения
                    byte[] signedKey = this.signatureWrapper.CreateSignedData(Guid.Parse(header.confirmKey).ToByteArray(), out error);
                    // The confirm key must parse as a GUID, and its 16 bytes are what gets signed;
                    // a malformed key throws out of GetFiles and ends the cycle.
                    if (!string.IsNullOrEmpty(error))
                    {
                        this.WriteLog(ResourceProvider.GetString("SIGNERROR"), error);
                        continue;
                    }

                    // Подтверждаем доставку
                    if (!this.webServiceWrapper.ConfirmDelivery(signedOriginId, signedKey, out errorCode))
                    {
                        this.WriteLog(ResourceProvider.GetString("WEBSERVICECALLERROR"), ResourceProvider.GetString(string.Format("ERRORCODE_{0}", errorCode)));
                        this.WriteLog(ResourceProvider.GetString("CONFIRMDELIVERYERROR"));
                        continue;
                    }
                }

                header = null;
            }
            ids = null;
        }

        private string GetSignedMessage(byte[] signedId, Xml.Header header)
        {
            int errorCode;
            byte[][] signedMessage = this.webServiceWrapper.GetSignedMessage(signedId, out errorCode);
            // Success needs error code 0 and exactly two elements; element 1 is the part that gets
            // saved.
            if (errorCode != 0 || signedMessage == null || signedMessage.Length != 2)
            {
                this.WriteLog(ResourceProvider.GetString("WEBSERVICECALLERROR"), ResourceProvider.GetString(string.Format("ERRORCODE_{0}", errorCode)));
                return "";
            }

            string error;
            // isSigned adds the .p7s suffix and routes the file into the SignedMessages subfolder;
            // the returned path, empty on failure, is what GetFiles checks.
            string outputFileName = FileHelper.WriteInputFile(AppSettings.InputDir + "\\" + header.sender, header.fileName, signedMessage[1], AppSettings.IsRollDate, true, out error);
            signedMessage = null;

            return outputFileName;
        }

        private static bool IsPlainName(string name)
        {
            // Null or empty names count as plain and pass.
            if (string.IsNullOrEmpty(name))
            {
                return true;
            }

            // A name is refused when it is only dots and spaces or holds any invalid file-name
            // character: report.txt passes, while .. and a\b fail.
            return name.Trim('.', ' ').Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private bool CheckDirectories()
        {
            try
            {
                // Each of the three folders is created when missing; the first failure is logged
                // with that folder and ends the check, so later folders are not tried.
                if (!Directory.Exists(AppSettings.OutputDir))
                {
                    Directory.CreateDirectory(AppSettings.OutputDir);
                }
            }
            catch
            {
                this.WriteLog(ResourceProvider.GetString("DIRECTORYCHECKERROR"), AppSettings.OutputDir);
                return false;
            }

            try
            {
                if (!Directory.Exists(AppSettings.InputDir))
                {
                    Directory.CreateDirectory(AppSettings.InputDir);
                }
            }
            catch
            {
                this.WriteLog(ResourceProvider.GetString("DIRECTORYCHECKERROR"), AppSettings.InputDir);
                return false;
            }
            try
            {
                if (!Directory.Exists(AppSettings.SentDir))
                {
                    Directory.CreateDirectory(AppSettings.SentDir);
                }
            }
            catch
            {
                this.WriteLog(ResourceProvider.GetString("DIRECTORYCHECKERROR"), AppSettings.SentDir);
                return false;
            }

            return true;
        }

        private string CreateHeader(string fileName, string sender, string receiver)
        {
            // isGuarantee, cryptoType and isEncoded are fixed values; only sender, receiver and
            // file name change from file to file.
            XDocument xDoc = new XDocument
                (
                    new XDeclaration("1.0", "utf-8", "yes"),
                    new XElement("Header",
                        new XElement("sender", sender),
                        new XElement("sentTo", receiver),
                        new XElement("isGuarantee", "1"),
                        new XElement("fileName", fileName),
                        new XElement("cryptoType", "UNKNOW"),
                        new XElement("isEncoded", "1")
                        )
                );

            // XDocument.ToString omits the XML declaration, so the sent text starts at the Header
            // element.
            return xDoc.ToString();
        }

        /// <summary>
        /// With no subscribers nothing is formatted or logged. Calls with exactly one argument bind
        /// to the overload below; this one takes none or several.
        /// </summary>
        private void WriteLog(string s, params object[] args)
        {
            if (ProcessingInfoReceived != null)
            {
                ProcessingInfoReceived(string.Format(s, args));
            }
        }

        private void WriteLog(string s, object arg0)
        {
            if (ProcessingInfoReceived != null)
            {
                ProcessingInfoReceived(string.Format(s, arg0));
            }
        }

        private void WriteDelimeterToLog()
        {
            this.WriteLog(c_Delimeter);
        }
    }
}
