namespace ReportManager.ReportParsers
{
    /// <summary>
    /// The parts of the report that the user sets: the fields section and the logo section.
    /// </summary>
    public class SectWrapContainer
    {
        public SectWrapContainer()
        {
            FieldSectWrapper = new FieldSectWrapper();
            LogoSectWrapper = new LogoSectWrapper();
        }

        public SectWrapContainer(SectWrapContainer container)
        {
            FieldSectWrapper = new FieldSectWrapper(container.FieldSectWrapper);
            LogoSectWrapper = new LogoSectWrapper(container.LogoSectWrapper);
        }

        public FieldSectWrapper FieldSectWrapper { get; set; }
        public LogoSectWrapper LogoSectWrapper { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SectWrapContainer;
            return other != null && Equals(FieldSectWrapper, other.FieldSectWrapper) && Equals(LogoSectWrapper, other.LogoSectWrapper);
        }

        public override int GetHashCode()
        {
            return FieldSectWrapper == null ? 0 : FieldSectWrapper.Count;
        }
    }

    /// <summary>
    /// What the report details dialog edits: a copy of the report's sections (Current), the copy as
    /// last applied (Original), and the user's default sections.
    /// </summary>
    public class RDSectWrapperContainer
    {
        public RDSectWrapperContainer(SectWrapContainer current, SectWrapContainer defaults)
        {
            CurrentCtr = new SectWrapContainer(current);
            OriginalCtr = new SectWrapContainer(current);
            DefaultCtr = defaults;
        }

        public SectWrapContainer CurrentCtr { get; private set; }
        public SectWrapContainer OriginalCtr { get; private set; }
        public SectWrapContainer DefaultCtr { get; private set; }

        /// <summary>
        /// True when nothing was changed since the last apply.
        /// </summary>
        public bool Equals()
        {
            return CurrentCtr.Equals(OriginalCtr);
        }
    }
}
