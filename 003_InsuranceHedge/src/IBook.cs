/*
 * Models a tree of books backed by the book master table, where each IBook holds its own row in
 * DAO_ and its children in ChildBookList_. CreateBook loads a book's row and then, through
 * childBookLoad, calls CreateBook for every row naming it as parent, so a whole subtree is read
 * depth-first with one query per book. Other methods change the tree in the database and in
 * memory, and walk it to collect books, codes or names. They also find or create the two top books
 * whose parent codes are "ANCESTOR" and "ANCESTOR2".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLayer;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Converters;
using System.Data;


namespace InsuranceHedge
{
    public class IBook
    {
        /// <summary>
        /// bookCode_ is fixed by the constructor. DAO_ stays null until thisBookLoad or
        /// addChildBook sets it, and BookName_ and changeParent need it.
        /// </summary>
        protected string bookCode_;
        public clsMAST_BOOKINFO_TB DAO_;

        public string BookName_
        {
            get
            {
                return DAO_.BOOK_NM;
            }
            set
            {
                DAO_.BOOK_NM = value;
            }
        }

        public string BookCode_
        {
            get { return bookCode_; }
            protected set { bookCode_ = value; }
        }

        public ObservableCollection<IBook> ChildBookList_
        {
            get;
            set;
        }


        public IBook(string bookCode)
        {
            bookCode_ = bookCode;

            ChildBookList_ = new ObservableCollection<IBook>();
        }

        public static IBook CreateBook(string book_cd)
        {
            // Loading is recursive, so parent codes in the table must not form a cycle.
            IBook thisBook = new IBook(book_cd);
            thisBook.thisBookLoad();
            thisBook.childBookLoad();

            return thisBook;
        }

        public void thisBookLoad()
        {
            DAO_ = new clsMAST_BOOKINFO_TB();
            DAO_.BOOK_CD = bookCode_;
            DAO_.SelectOwn();

        }

        public void childBookLoad()
        {
            // Cleared first, so a reload replaces the children instead of adding duplicates.
            ChildBookList_.Clear();
            clsMAST_BOOKINFO_TB bookInfoTB = new clsMAST_BOOKINFO_TB();
            bookInfoTB.PARENT_BOOK_CD = bookCode_;

            DataTable table = bookInfoTB.Select();
            foreach (DataRow record in table.Select())
            {
                clsMAST_BOOKINFO_TB childTB = clsMAST_BOOKINFO_TB.Create(record);
                IBook chilBook = CreateBook(childTB.BOOK_CD);
                ChildBookList_.Add(chilBook);
            }
        }

        public IBook addChildBook(string book_cd, DateTime bookOpenDate, DateTime bookCloseDate)
        {
            // The new book is named "NewBook" and linked to this book as parent. It is inserted
            // with its open and close dates as eight-digit year-month-day text, then given a KRW
            // cash booking dated on the open day.
            IBook iBook = new IBook(book_cd);

            ChildBookList_.Add(iBook);

            clsMAST_BOOKINFO_TB bookInfo = new clsMAST_BOOKINFO_TB();

            bookInfo.BOOK_CD = book_cd;
            bookInfo.BOOK_NM = "NewBook";
            bookInfo.PARENT_BOOK_CD = bookCode_;
            bookInfo.OPEN_DT = bookOpenDate.ToString("yyyyMMdd");
            bookInfo.CLOSE_DT = bookCloseDate.ToString("yyyyMMdd");
            bookInfo.DESCRIPTION = "NewBook";

            bookInfo.Insert();

            iBook.DAO_ = bookInfo;

            CurrencyCash.CurrencyCashBooking("KRW", book_cd, bookOpenDate);

            return iBook;
        }

        public void moveInstrumentToThis(clsMAST_FP_INSTRUMENT_TB clstb)
        {
            // UpdateBook must change exactly one row or this throws. Positions move afterwards, so
            // by the time the second exception is thrown the instrument row has already been
            // updated.
            clstb.BOOK_CD = bookCode_;
            if (clstb.UpdateBook() != 1)
            {
                throw new Exception("move instrument fail : " + clstb.INSTRUMENT_NM);
            }


            clsHITM_FP_POSITION_TB posTB = new clsHITM_FP_POSITION_TB();
            posTB.BOOK_CD = bookCode_;
            posTB.INSTRUMENT_ID = clstb.INSTRUMENT_ID;

            // Every position row for the instrument gets this book's code; no matching rows counts
            // as failure.
            if (posTB.UpdateBookChange() == 0)
            {
                throw new Exception("0 position is moved : " + clstb.INSTRUMENT_NM);
            }
        }

        public void moveBookToThisChild(IBook book)
        {
            // The parent code is saved before the book joins this list; the book is not taken out
            // of any other in-memory list here.
            book.changeParent(bookCode_);
            ChildBookList_.Add(book);
        }

        /// <summary>
        /// Deletes the row of the given book.
        /// </summary>
        public void removeThisBook(IBook book)
        {
            // Only the row with the book's code is deleted; child rows and the in-memory lists are
            // left unchanged.
            clsMAST_BOOKINFO_TB bookTB = new clsMAST_BOOKINFO_TB();
            bookTB.BOOK_CD = book.bookCode_;

            bookTB.DeleteBookCD();
        }

        public void removeBookOnList(IBook book)
        {
            // Remove matches by reference, since IBook does not override Equals. The children are
            // searched, recursively, only when this level has no match.
            bool success = ChildBookList_.Remove(book);
            if (!success)
            {
                foreach (IBook childBook in ChildBookList_)
                {
                    childBook.removeBookOnList(book);
                }
            }
        }

        public void notUseBook()
        {
        }

        public void changeParent(string parent_book_cd)
        {
            // Throws NullReferenceException if DAO_ was never loaded.
            DAO_.PARENT_BOOK_CD = parent_book_cd;
            DAO_.UpdateParent();
        }

        public void getAllSubBook(List<IBook> books)
        {
            // Pre-order walk that appends to the caller's list without clearing it. A root with
            // children A (which has A1) and B yields root, A, A1, B. The two sibling methods use
            // the same order.
            books.Add(this);
            foreach (IBook childBook in ChildBookList_)
            {
                childBook.getAllSubBook(books);
            }
        }

        public void getAllSubBookCode(List<string> listStr)
        {
            listStr.Add(this.bookCode_);
            foreach (IBook childBook in ChildBookList_)
            {
                childBook.getAllSubBookCode(listStr);
            }
        }

        public void getAllSubBookName(List<string> listStr)
        {
            listStr.Add(this.BookName_);
            foreach (IBook childBook in ChildBookList_)
            {
                childBook.getAllSubBookName(listStr);
            }
        }

        public static void GetAllBooks(ObservableCollection<IBook> books)
        {
            // books gains two entries, one per marker, each carrying its loaded subtree; a newly
            // created book has no children yet.
            clsMAST_BOOKINFO_TB bookTB = new clsMAST_BOOKINFO_TB();
            // SelectOwn fills BOOK_CD from the row whose parent is this marker. A null code means
            // there is no such row, so a root book is created with today as its open date and a
            // fixed close date.
            bookTB.PARENT_BOOK_CD = "ANCESTOR";
            bookTB.SelectOwn();
            if (bookTB.BOOK_CD != null)
            {
                books.Add(IBook.CreateBook(bookTB.BOOK_CD));
            }
            else 
            {
                bookTB.BOOK_CD = "ROOTBOOK";
                bookTB.BOOK_NM = "NewRootBook";
                bookTB.PARENT_BOOK_CD = "ANCESTOR";
                bookTB.OPEN_DT = DateTime.Now.ToString("yyyyMMdd");
                bookTB.CLOSE_DT = "20991231";
                bookTB.DESCRIPTION = "Main Root Book";

                bookTB.Insert();
                books.Add(IBook.CreateBook("ROOTBOOK"));
            }


            bookTB = new clsMAST_BOOKINFO_TB();
            bookTB.PARENT_BOOK_CD = "ANCESTOR2";
            bookTB.SelectOwn();
            if (bookTB.BOOK_CD != null)
            {
                books.Add(IBook.CreateBook(bookTB.BOOK_CD));
                return;
            }
            else
            {
                bookTB.BOOK_CD = "CALCBOOK";
                bookTB.BOOK_NM = "CalcBook";
                bookTB.PARENT_BOOK_CD = "ANCESTOR2";
                bookTB.OPEN_DT = DateTime.Now.ToString("yyyyMMdd");
                bookTB.CLOSE_DT = "20991231";
                bookTB.DESCRIPTION = "Book For Calculation With Parameter";

                bookTB.Insert();
                books.Add(IBook.CreateBook("CALCBOOK"));
            }
        }

        //set child of child book.
        public static void GetAllBookList(List<IBook> books)
        {
            // Unlike GetAllBooks, this flattens both trees into the list in pre-order. A newly
            // created root or calculation book is added alone, with no DESCRIPTION set.
            clsMAST_BOOKINFO_TB bookTB = new clsMAST_BOOKINFO_TB();
            bookTB.PARENT_BOOK_CD = "ANCESTOR";
            bookTB.SelectOwn();
            if (bookTB.BOOK_CD != null)
            {
                IBook antBook = IBook.CreateBook(bookTB.BOOK_CD);
                //get All Sub
                antBook.getAllSubBook(books);
            }
            else
            {
                bookTB.BOOK_CD = "ROOTBOOK";
                bookTB.BOOK_NM = "NewRootBook";
                bookTB.PARENT_BOOK_CD = "ANCESTOR";
                bookTB.OPEN_DT = DateTime.Now.ToString("yyyyMMdd");
                bookTB.CLOSE_DT = "20991231";
                

                bookTB.Insert();
                books.Add(IBook.CreateBook("ROOTBOOK"));
            }

            bookTB = new clsMAST_BOOKINFO_TB();
            bookTB.PARENT_BOOK_CD = "ANCESTOR2";
            bookTB.SelectOwn();
            if (bookTB.BOOK_CD != null)
            {
                IBook.CreateBook(bookTB.BOOK_CD).getAllSubBook(books);
                return;
            }
            else
            {
                bookTB.BOOK_CD = "CALCBOOK";
                bookTB.BOOK_NM = "CalcBook";
                bookTB.PARENT_BOOK_CD = "ANCESTOR2";
                bookTB.OPEN_DT = DateTime.Now.ToString("yyyyMMdd");
                bookTB.CLOSE_DT = "20991231";

                bookTB.Insert();
                books.Add(IBook.CreateBook("CALCBOOK"));
            }
        }
    }
}
