// A stand-in for the MP-Declare log generator (AlloyLogGenerator.jar), which solves the model's
// constraints to generate a log that satisfies them. This stand-in solves none: it reads the model's
// activities, data and bindings and writes traces of random events with values for their bound
// attributes. Its function check (-validatefn) parses the function language for real.
// Contract: shared/model-and-generator.md.

import java.io.IOException;
import java.io.PrintWriter;
import java.nio.charset.StandardCharsets;
import java.nio.file.Files;
import java.nio.file.Paths;
import java.util.ArrayList;
import java.util.Arrays;
import java.util.LinkedHashMap;
import java.util.List;
import java.util.Map;
import java.util.Random;
import java.util.regex.Matcher;
import java.util.regex.Pattern;

public class AlloyLogGenerator {
    private static final Pattern NUMERIC = Pattern.compile("^(.+?): (integer|float) between (\\S+) and (\\S+)$");
    private static final Pattern CONSTRAINT = Pattern.compile("^\\w+\\[.+\\] \\|.*$");

    private final Map<String, List<String>> bindings = new LinkedHashMap<>();
    private final Map<String, String[]> data = new LinkedHashMap<>();
    private final Random random = new Random();

    public static void main(String[] args) {
        if (args.length == 2 && args[0].equals("-validatefn")) {
            try {
                new FunctionParser(args[1]).parse();
            } catch (IllegalArgumentException e) {
                System.out.println(e.getMessage());
                System.exit(1);
            }
            return;
        }
        try {
            new AlloyLogGenerator().generate(args);
        } catch (IOException e) {
            System.err.println("Cannot write the log: " + e);
            System.exit(1);
        } catch (IllegalArgumentException e) {
            System.err.println(e instanceof NumberFormatException ? "Not a number: " + e.getMessage() : e.getMessage());
            System.exit(1);
        }
    }

    private void generate(String[] args) throws IOException {
        if (args.length < 5)
            throw new IllegalArgumentException("Usage: <minLength> <maxLength> <nTraces> <model.decl> <log.xes> [-vacuity] [-negative] [-eld] [-shuffle N] [-msi N] [-is N] [-underscore_spaces]");
        int min = Integer.parseInt(args[0]), max = Integer.parseInt(args[1]), traces = Integer.parseInt(args[2]);
        if (min > max)
            throw new IllegalArgumentException("Min length " + min + " is above max length " + max);
        boolean evenLengths = false, underscoreSpaces = false;
        for (int i = 5; i < args.length; i++) {
            switch (args[i]) {
                case "-eld": evenLengths = true; break;
                case "-underscore_spaces": underscoreSpaces = true; break;
                case "-vacuity": case "-negative": break;
                case "-shuffle": case "-msi": case "-is":
                    if (++i == args.length) throw new IllegalArgumentException(args[i - 1] + " needs a number");
                    Integer.parseInt(args[i]);
                    break;
                default: throw new IllegalArgumentException("Unknown option " + args[i]);
            }
        }
        readModel(args[3]);
        if (bindings.isEmpty())
            throw new IllegalArgumentException("The model " + args[3] + " has no activity");

        List<String> activities = new ArrayList<>(bindings.keySet());
        try (PrintWriter out = new PrintWriter(Files.newBufferedWriter(Paths.get(args[4]), StandardCharsets.UTF_8))) {
            out.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            out.println("<log xes.version=\"1.0\" xmlns=\"http://www.xes-standard.org/\">");
            out.println("  <extension name=\"Concept\" prefix=\"concept\" uri=\"http://www.xes-standard.org/concept.xesext\"/>");
            for (int t = 0; t < traces; t++) {
                int length = evenLengths ? min + t % (max - min + 1) : min + random.nextInt(max - min + 1);
                out.println("  <trace>");
                out.println("    <string key=\"concept:name\" value=\"Case" + (t + 1) + "\"/>");
                for (int e = 0; e < length; e++) {
                    String activity = activities.get(random.nextInt(activities.size()));
                    out.println("    <event>");
                    out.println(attribute("string", "concept:name", activity, underscoreSpaces));
                    for (String name : bindings.get(activity)) {
                        String[] d = data.get(name);
                        if (d == null) throw new IllegalArgumentException("Attribute " + name + " of " + activity + " is not declared");
                        out.println(attribute(d[0], name, value(d), underscoreSpaces));
                    }
                    out.println("    </event>");
                }
                out.println("  </trace>");
            }
            out.println("</log>");
        }
    }

    /** Reads activities, data ({"int"|"float", from, to} or {"string", values...}) and bindings; constraints are skipped. */
    private void readModel(String file) {
        List<String> lines, binds = new ArrayList<>();
        try {
            lines = Files.readAllLines(Paths.get(file), StandardCharsets.UTF_8);
        } catch (IOException e) {
            throw new IllegalArgumentException("Cannot read the model: " + e);
        }
        for (String line : lines) {
            Matcher m = NUMERIC.matcher(line);
            if (line.trim().isEmpty() || CONSTRAINT.matcher(line).matches()) continue;
            if (line.startsWith("activity ")) bindings.put(line.substring(9), new ArrayList<>());
            else if (line.startsWith("bind ")) binds.add(line.substring(5));
            else if (m.matches()) {
                String type = m.group(2).equals("integer") ? "int" : "float";
                String from = m.group(3), to = m.group(4);
                if (type.equals("int")) {
                    Integer.parseInt(from);
                    Integer.parseInt(to);
                }
                if (Double.parseDouble(from) > Double.parseDouble(to))
                    throw new IllegalArgumentException("Attribute " + m.group(1) + " has an empty range");
                data.put(m.group(1), new String[] { type, from, to });
            } else if (line.contains(": ")) {
                int colon = line.indexOf(": ");
                List<String> d = new ArrayList<>(Arrays.asList("string"));
                d.addAll(Arrays.asList(line.substring(colon + 2).split(", ")));
                data.put(line.substring(0, colon), d.toArray(new String[0]));
            } else throw new IllegalArgumentException("Not a statement of the model: " + line);
        }
        for (String bind : binds) {
            int colon = bind.indexOf(": ");
            List<String> attributes = colon < 0 ? null : bindings.get(bind.substring(0, colon));
            if (attributes == null) throw new IllegalArgumentException("Binding of an undeclared activity: bind " + bind);
            attributes.addAll(Arrays.asList(bind.substring(colon + 2).split(", ")));
        }
    }

    private String value(String[] d) {
        if (d[0].equals("string")) return d[1 + random.nextInt(d.length - 1)];
        if (d[0].equals("int")) {
            long from = Long.parseLong(d[1]), to = Long.parseLong(d[2]);
            return Long.toString(from + (long) (random.nextDouble() * (to - from + 1)));
        }
        double from = Double.parseDouble(d[1]), to = Double.parseDouble(d[2]);
        return Double.toString(from + random.nextDouble() * (to - from));
    }

    private static String attribute(String type, String key, String value, boolean underscoreSpaces) {
        return String.format("      <%s key=\"%s\" value=\"%s\"/>", type, escape(key, underscoreSpaces), escape(value, underscoreSpaces));
    }

    private static String escape(String text, boolean underscoreSpaces) {
        if (underscoreSpaces) text = text.replace('_', ' ');
        return text.replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;").replace("\"", "&quot;");
    }

    /** Recursive descent over the function language of shared/model-and-generator.md. */
    static class FunctionParser {
        private static final Pattern TOKEN = Pattern.compile("\\s*(-?\\d+(?:\\.\\d+)?(?![\\w.])|<=|>=|[()<>=,.]|[^\\s()<>=,.]+)");
        private final List<String> tokens = new ArrayList<>();
        private final List<Integer> columns = new ArrayList<>();
        private int next;

        FunctionParser(String function) {
            Matcher m = TOKEN.matcher(function);
            while (m.lookingAt()) {
                tokens.add(m.group(1));
                columns.add(m.start(1) + 1);
                m.region(m.end(), function.length());
            }
            if (!function.substring(m.regionStart()).trim().isEmpty())
                throw new IllegalArgumentException("Unexpected text at column " + (m.regionStart() + 1));
        }

        void parse() {
            expr();
            if (next < tokens.size()) fail("'and', 'or' or the end");
        }

        private void expr() {
            term();
            while (accept("or")) term();
        }

        private void term() {
            factor();
            while (accept("and")) factor();
        }

        private void factor() {
            if (accept("not")) factor();
            else if (accept("(")) {
                expr();
                expect(")");
            } else if (accept("same") || accept("different")) name("an attribute name");
            else if (accept("A") || accept("B")) {
                expect(".");
                name("an attribute name");
                if (accept("is")) {
                    accept("not");
                    name("a value");
                } else if (accept("in") || accept("not")) {
                    if (tokens.get(next - 1).equals("not")) expect("in");
                    expect("(");
                    do name("a value"); while (accept(","));
                    if (!accept(")")) fail("',' or ')'");
                } else if (accept("<") || accept("<=") || accept("=") || accept(">=") || accept(">")) {
                    if (next == tokens.size() || !tokens.get(next).matches("-?\\d+(\\.\\d+)?")) fail("a number");
                    next++;
                } else fail("'is', 'in', 'not in' or a comparison ('<', '<=', '=', '>=', '>')");
            } else fail("'not', '(', 'same', 'different', 'A.' or 'B.'");
        }

        private boolean accept(String token) {
            if (next < tokens.size() && tokens.get(next).equals(token)) {
                next++;
                return true;
            }
            return false;
        }

        private void expect(String token) {
            if (!accept(token)) fail("'" + token + "'");
        }

        private void name(String what) {
            if (next == tokens.size() || !tokens.get(next).matches("[^()<>=,.]+")) fail(what);
            next++;
        }

        private void fail(String expected) {
            throw new IllegalArgumentException("Expected " + expected + (next < tokens.size()
                ? " at column " + columns.get(next) + ", found '" + tokens.get(next) + "'"
                : " at the end of the function"));
        }
    }
}
