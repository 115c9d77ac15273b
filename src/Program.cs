/*
 * Checks email strings against a pattern and broadcasts each result to subscribed observers. Main
 * registers two observers on one EmailValidator, then calls setEmailAddress and validate once for
 * each of four addresses. Each observer keeps the addresses it cares about and prints them at the
 * end. The validator holds only the last address set, so each validate call must come after its
 * setEmailAddress call.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;

namespace lab7_patternObserver_
{
    class Program
    {
        static void Main(string[] args)
        {
            //Observer (для перевірки електронної адреси у форматі aaaa@bbbb.ccc)
            
            EmailValidator emailValidator = new EmailValidator();
            DatabaseWriter databaseWriter = new DatabaseWriter();
            ErrorLogger errorLogger = new ErrorLogger();
            
            //add observers
            emailValidator.addObserver(databaseWriter);
            // Observers are notified in the order they were added, so DatabaseWriter always hears
            // about an address before ErrorLogger does.
            emailValidator.addObserver(errorLogger);

            emailValidator.setEmailAddress("testuser@gmail.com");
            emailValidator.validate();

            // This address has no '@', so it fails the pattern and only ErrorLogger records it.
            emailValidator.setEmailAddress("asdasdasd.ru");
            emailValidator.validate();

            emailValidator.setEmailAddress("superman@rambler.com");
            emailValidator.validate();

            // The domain has no dot before a final two-to-six letter suffix, so it fails and goes
            // to the error log. Valid are two addresses, invalid are two.
            emailValidator.setEmailAddress("assd@blabla");
            emailValidator.validate();

            
            databaseWriter.showLog();
            Console.WriteLine();
            errorLogger.showLog();
            Thread.Sleep(20000); // delay on 20 seconds
        }
    }

    interface IObserver
    {
        void update(string eventType, string email);
    }

    interface Subject
    {
        void addObserver(IObserver observer);
        void removeObserver(IObserver observer);
    }

    //= Publisher
    class EmailValidator : Subject
    {
        private const string EVENT_VALID_EMAIL = "valid";
        private const string EVENT_INVALID_EMAIL = "invalid";

        private string emailAddress;
        private List<IObserver> observers;

        public EmailValidator() 
        {
            observers = new List<IObserver>();
        }

        public void addObserver(IObserver observer)
        {
            observers.Add(observer);
        }

        public void removeObserver(IObserver observer)
        {
            observers.Remove(observer);
        }

        public void setEmailAddress(string emailAddress) 
        {
            this.emailAddress = emailAddress;
        }

        public void validate() 
        {
            string EMAIL_VALIDATE_PATTERN = @"^[.\-_a-z0-9]+@([a-z0-9][\-a-z0-9]+\.)+[a-z]{2,6}$";
            Regex regex = new Regex(EMAIL_VALIDATE_PATTERN);
            Match m = regex.Match(emailAddress);
            if (m.Success) {
                notify(EVENT_VALID_EMAIL);
            } else {
                notify(EVENT_INVALID_EMAIL);
            }
        }
        
        public void notify(string eventType) 
        {
            foreach(IObserver observer in observers) {
                // Every observer gets every event and decides for itself what to keep.
                observer.update(eventType, emailAddress);
            }
            
        }
    }

    //= Subscriber
    class ErrorLogger : IObserver
    {
        private List<string> log;

        public ErrorLogger() {
            log = new List<string>();
        }

        public void update(string eventType, string email)
        {
            // This literal has to equal EmailValidator's private EVENT_INVALID_EMAIL value. If the
            // two differ, invalid addresses are silently dropped.
            if (eventType == "invalid")
                log.Add("User enter invalid email address : " + email);
        }

        public void showLog() 
        {
            Console.WriteLine("ERROR LOG::");
            foreach (string message in log) {
                Console.WriteLine(message);
            }
        }
    }

    class DatabaseWriter : IObserver
    {
        private List<string> emailAddressList;

        public DatabaseWriter()
        {
            emailAddressList = new List<string>();
        }

        public void update(string eventType, string email)
        {
            // This literal must match EVENT_VALID_EMAIL in EmailValidator, or valid addresses are
            // never stored.
            if (eventType == "valid")
                emailAddressList.Add(email);
        }

        public void showLog()
        {
            Console.WriteLine("EMAIL_ADDRESS_LIST::");
            foreach (string email in emailAddressList)
            {
                Console.WriteLine(email);
            } 
        }
    }
}
