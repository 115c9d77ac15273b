/*
 * Feeds addresses to an email validator with observers attached, then checks what each observer
 * recorded by capturing the console text its showLog writes. One test expects valid and invalid
 * addresses to land in separate logs, in input order. The other expects a detached observer to
 * receive nothing afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace lab7_patternObserver_
{
    public class ObserverTests
    {
        [Fact]
        public void ValidatorSortsAddressesIntoBothLogs()
        {
            EmailValidator emailValidator = new EmailValidator();
            DatabaseWriter databaseWriter = new DatabaseWriter();
            ErrorLogger errorLogger = new ErrorLogger();
            emailValidator.addObserver(databaseWriter);
            emailValidator.addObserver(errorLogger);
            // Two of these six inputs are expected to pass. The others lack an @, lack a dot after
            // the @, contain a space, or end with "!".
            foreach (string email in new[] { "testuser@gmail.com", "asdasdasd.ru", "superman@rambler.com", "assd@blabla", "test user@gmail.com", "testuser@gmail.com!" })
            {
                emailValidator.setEmailAddress(email);
                emailValidator.validate();
            }

            string n = Environment.NewLine;
            // Both logs are printed into one capture, so the expected text is the database list
            // followed by the error log. Each line ends with Environment.NewLine to match on any
            // platform.
            Assert.Equal("EMAIL_ADDRESS_LIST::" + n + "testuser@gmail.com" + n + "superman@rambler.com" + n
                + "ERROR LOG::" + n + "User enter invalid email address : asdasdasd.ru" + n
                + "User enter invalid email address : assd@blabla" + n
                + "User enter invalid email address : test user@gmail.com" + n
                + "User enter invalid email address : testuser@gmail.com!" + n,
                printed(() => { databaseWriter.showLog(); errorLogger.showLog(); }));
        }

        [Fact]
        public void RemovedObserverGetsNothingMore()
        {
            EmailValidator emailValidator = new EmailValidator();
            DatabaseWriter databaseWriter = new DatabaseWriter();
            emailValidator.addObserver(databaseWriter);
            emailValidator.setEmailAddress("first@gmail.com");
            emailValidator.validate();
            emailValidator.removeObserver(databaseWriter);
            emailValidator.setEmailAddress("second@gmail.com");
            emailValidator.validate();

            string n = Environment.NewLine;
            Assert.Equal("EMAIL_ADDRESS_LIST::" + n + "first@gmail.com" + n, printed(databaseWriter.showLog));
        }

        /// <summary>
        /// Swaps Console.Out for a StringWriter, runs the action and returns what it printed. The
        /// original writer is restored in finally, so an action that throws does not leave later
        /// tests writing into this capture.
        /// </summary>
        private static string printed(Action show)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                show();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
